/*
 * Runs the separate auth handler program against the requester's private pipe reader, reached by
 * reflection. The reader waits on a fresh pipe, the handler writes the redirect URL into it, and
 * the reader returns the code only when the URL's state matches the expected one.
 */
using System.Diagnostics;
using System.Reflection;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;

namespace ConnectorRestLib.Tests;

/// <summary>
/// 011 (built beside 009's assembly) writes the redirect URL into the pipe that
/// BccAuthCodeRequester waits on; the requester then takes the code out of it.
/// </summary>
public class AuthHandlerPipeTests
{
    private static async Task<string?> ReceiveThroughAuthHandler(string url, string state)
    {
        // A new GUID per call gives each run a pipe name no other run uses.
        var pipeName = "evoconnector_" + Guid.NewGuid();
        // Invoked before the handler starts, so the reader is already waiting on the pipe when the
        // handler connects.
        var receive = (Task<string?>)typeof(BccAuthCodeRequester)
            .GetMethod("GetAuthCodeThroughNamedPipe", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [pipeName, state])!;

        var folder = Path.GetDirectoryName(typeof(BccAuthCodeRequester).Assembly.Location)!;
        // The handler is looked for beside the library's assembly, with .exe added only on
        // Windows.
        var exe = Path.Combine(folder, "BranoTro.Evo.AuthHandler" + (OperatingSystem.IsWindows() ? ".exe" : ""));
        using var handler = Process.Start(new ProcessStartInfo(exe) { ArgumentList = { pipeName, url } })!;
        await handler.WaitForExitAsync();
        Assert.Equal(0, handler.ExitCode);
        return await receive;
    }

    [Fact]
    public async Task Code_is_taken_from_the_url_that_the_handler_delivers()
    {
        var code = await ReceiveThroughAuthHandler("evo-connector://auth?code=abc123&state=s-1", "s-1");
        Assert.Equal("abc123", code);
    }

    [Fact]
    public async Task Url_with_another_state_gives_no_code()
    {
        var code = await ReceiveThroughAuthHandler("evo-connector://auth?code=abc123&state=forged", "s-1");
        Assert.Null(code);
    }
}
