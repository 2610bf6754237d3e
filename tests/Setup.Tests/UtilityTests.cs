/*
 * Covers the setup's helpers: version comparison, the two license checks, the HRESULT helpers, and
 * lookup of localized strings with culture fallback. The license checks run against small shell
 * scripts written into a temporary folder. These helpers turn a program's exit code or printed
 * lines into a CheckResult status, and give Error when the program is absent.
 */
using System.Globalization;
using Ixtador.Setup.BA;

namespace Setup.Tests;

public class UtilityTests
{
    /// <summary>
    /// Versions compare part by part. An empty installed version means not installed, 1.2 against
    /// 1.2.0 counts as older, and a part that is not a number gives ParseError.
    /// </summary>
    [Theory]
    [InlineData("", "26.1.0.1261", "NotInstalled")]
    [InlineData("26.1.0.1261", "26.1.0.1261", "SameVersion")]
    [InlineData("10.0", "9.5", "NewerInstalled")]
    [InlineData("1.2", "1.2.0", "OlderInstalled")]
    [InlineData("26.x", "26.1", "ParseError")]
    public void CompareProductVersions_compares_part_by_part(string installed, string current, string expected)
    {
        Assert.Equal(expected, Utility.CompareProductVersions(installed, current).ToString());
    }

    [Fact]
    public void Trusted_storage_check_lists_the_servers_the_license_tool_prints()
    {
        using var world = new SetupWorld();
        // The script answers only to /tscheck. The servers are the non-empty lines between the
        // license-service header and the next dashed line, so lines before the header and the one
        // after the dashes are not listed.
        world.WriteProgram("Bin/GeoLicense.exe", """
            [ "$1" = "/tscheck" ] || exit 3
            printf 'idle\r\nbind\r\nopenStorage\r\n---- license service ---\r\nPCS Server alpha\r\n\r\nPCS Server beta\r\n----\r\nPCS Server after\r\n'
            """);

        CheckResult result = Utility.IxtadorTrustedStorageCheck(world.Folder);

        Assert.Equal(CheckStatus.Conflict, result.checkStatus);
        // Each server name is followed by a comma, the last one included.
        Assert.Equal("PCS Server alpha,PCS Server beta,", result.details);
    }

    [Fact]
    public void Trusted_storage_check_without_servers_or_tool()
    {
        using var world = new SetupWorld();
        // A null folder, or one without the license tool, gives Error.
        Assert.Equal(CheckStatus.Error, Utility.IxtadorTrustedStorageCheck(null).checkStatus);
        Assert.Equal(CheckStatus.Error, Utility.IxtadorTrustedStorageCheck(world.Folder).checkStatus);

        world.WriteProgram("Bin/GeoLicense.exe", "echo idle; echo bind");
        // Output with no server section at all gives NoConflict.
        Assert.Equal(CheckStatus.NoConflict, Utility.IxtadorTrustedStorageCheck(world.Folder).checkStatus);
    }

    [Theory]
    [InlineData(0, CheckStatus.NoConflict)]
    [InlineData(1, CheckStatus.Conflict)]
    [InlineData(2, CheckStatus.LicServerOld)]
    [InlineData(7, CheckStatus.Error)]
    public void Maintenance_check_maps_the_checker_exit_code(int exitCode, CheckStatus expected)
    {
        using var world = new SetupWorld();
        // The checker answers only when it gets the reference date as year.MMDD.
        string checker = world.WriteProgram("checker", $"""
            [ "$1 $2" = "maintenancecheck /refdate:2026.0307" ] || exit 9
            exit {exitCode}
            """);

        // The arguments are day 7, month 3 and year 2026, which the helper passes as 2026.0307.
        Assert.Equal(expected, Utility.IxtadorMaintenanceCheck(checker, 7, 3, 2026).checkStatus);
        Assert.Equal(CheckStatus.Error, Utility.IxtadorMaintenanceCheck(checker + ".missing", 7, 3, 2026).checkStatus);
    }

    [Fact]
    public void Hresult_wraps_win32_codes_and_tells_success()
    {
        // A Win32 code goes into the 0x8007 range, so 50 (0x32) becomes 0x80070032. Both 0 and a
        // value that is already a failure HRESULT pass unchanged.
        Assert.Equal(unchecked((int)0x80070032), Hresult.FromWin32(Hresult.Win32ErrorCode.NotSupported));
        Assert.Equal(0, Hresult.FromWin32(0));
        Assert.Equal(unchecked((int)0x80004005), Hresult.FromWin32(unchecked((int)0x80004005)));
        // Any value not below zero counts as success, 1 included.
        Assert.True(Hresult.Succeeded(0));
        Assert.True(Hresult.Succeeded(1));
        Assert.False(Hresult.Succeeded(unchecked((int)0x80070032)));
    }
}

public class LocalizationTests
{
    [Fact]
    public void GetLocalizedString_falls_back_from_culture_to_parent_to_english()
    {
        // CurrentUICulture stays set on the thread after the test, so it is restored in finally.
        CultureInfo before = Thread.CurrentThread.CurrentUICulture;
        try
        {
            // es-MX has no table of its own: its parent es has the language's name, English the rest.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-MX");
            Assert.Equal("Español", IxtadorBA.GetLocalizedString("LanguageDescription_10"));
            Assert.Equal("_Cancel", IxtadorBA.GetLocalizedString("CancelCommand_Label"));
            Assert.Null(IxtadorBA.GetLocalizedString("NoSuchKey"));

            // de-DE has its own table; neutral de has none and goes straight to English.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            Assert.Equal("Deutsch", IxtadorBA.GetLocalizedString("LanguageDescription_1031"));
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
            Assert.Equal("German", IxtadorBA.GetLocalizedString("LanguageDescription_1031"));
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = before;
        }
    }
}
