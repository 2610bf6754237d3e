/*
 * Runs the installer's view models against the test engine. Start creates the RootViewModel,
 * records each change of its State, adds a Core package and calls Detect. After that, detection,
 * planning and applying run through in quiet or passive display, as the recorded states show. Each
 * test shapes the run beforehand through the SetupWorld: related bundles, engine variables,
 * package results, a restart flag, or a license tool script in the install folder. The assertions
 * then read the Model's planned action and result and the texts the installation view model shows.
 */
using Ixtador.Setup.BA;
using WixToolset.BootstrapperApplicationApi;

namespace Setup.Tests;

/// <summary>
/// The view models as IxtadorBA.Run joins them: RootViewModel builds them, the engine is asked to
/// detect, and without a full UI the command line's action is planned and applied.
/// </summary>
public class ViewModelTests
{
    /// <summary>
    /// Serves both as the bundle's own version and, in the repair case, as the installed one, so
    /// the two compare equal.
    /// </summary>
    const string Bundle = "26.1.0.1261";

    static (RootViewModel Root, List<InstallationState> States) Start(SetupWorld world)
    {
        var root = new RootViewModel();
        var states = new List<InstallationState>();
        // Subscribed before Detect so that the first state is recorded too.
        root.PropertyChanged += (s, e) =>
        {
            if (e.PropertyName == nameof(RootViewModel.State)) states.Add(root.State);
        };
        world.Engine.Packages.Add(new Package("Core", 0));
        world.Engine.Detect();
        return (root, states);
    }

    /// <summary>
    /// No related bundle gives DetectedAbsent, an equal one DetectedPresent, an older one
    /// DetectedOlder with the update text, and a newer one DetectedNewer that still installs.
    /// Layout falls back to the unknown-action text.
    /// </summary>
    [Theory]
    [InlineData(null, LaunchAction.Install, InstallationState.DetectedAbsent, "IVM_Applied_Install")]
    [InlineData(Bundle, LaunchAction.Repair, InstallationState.DetectedPresent, "IVM_Applied_Repair")]
    [InlineData("25.2.0.900", LaunchAction.Install, InstallationState.DetectedOlder, "IVM_Applied_Update")]
    [InlineData("27.0.0.1", LaunchAction.Install, InstallationState.DetectedNewer, "IVM_Applied_Install")]
    [InlineData(null, LaunchAction.Layout, InstallationState.DetectedAbsent, "IVM_Applied_UnknownAction")]
    public void Detected_bundle_decides_the_state_then_the_action_applies(string installed, LaunchAction action, InstallationState detected, string appliedKey)
    {
        using var world = new SetupWorld(Display.Quiet, action, Bundle);
        if (installed != null) world.Engine.RelatedBundles.Add(installed);
        // A made-up license tool whose maintenance check answers NoConflict lets the upgrade through.
        world.Engine.SetVariableString("InstallFolder", world.Folder, false);
        world.WriteProgram("Bin/GeoLicense.exe", "exit 0");

        var (root, states) = Start(world);

        // Every case passes straight from its detected state through Applying to Applied.
        Assert.Equal(new[] { detected, InstallationState.Applying, InstallationState.Applied }, states);
        Assert.Equal(action, world.Model.PlannedAction);
        Assert.Equal(0, world.Model.Result);
        Assert.Equal(IxtadorBA.GetLocalizedString(appliedKey), root.InstallationViewModel.AppliedDescription);
        Assert.Equal(100, root.ProgressViewModel.Progress);
    }

    [Fact]
    public void Apply_that_needs_a_restart_says_so_with_the_version()
    {
        using var world = new SetupWorld(bundleVersion: Bundle);
        // The applied text then ends with the restart note holding the bundle's version.
        world.Engine.RestartRequired = true;

        var (root, states) = Start(world);

        Assert.Equal(InstallationState.Applied, states.Last());
        Assert.EndsWith(string.Format(IxtadorBA.GetLocalizedString("RestartDescription"), Bundle), root.InstallationViewModel.AppliedDescription);
    }

    [Fact]
    public void Failed_apply_shows_the_failure_and_hands_its_result_to_the_engine()
    {
        using var world = new SetupWorld();
        int failure = unchecked((int)0x80070643);
        // A nonzero package result makes the apply fail, and that same value becomes the Model's
        // result.
        world.Engine.Packages.Add(new Package("Main", failure));

        var (root, states) = Start(world);

        Assert.Equal(InstallationState.Failed, states.Last());
        Assert.Equal(failure, world.Model.Result);
        Assert.Equal(IxtadorBA.GetLocalizedString("IVM_Failed_Install"), root.InstallationViewModel.Failure.Cause);
        Assert.False(root.InstallationViewModel.Failure.ResolutionUrlVisible);
    }

    [Fact]
    public void Connect_client_failure_in_the_engine_log_names_the_missing_client()
    {
        using var world = new SetupWorld();
        // The required client version set here reappears in the resolution text.
        world.Engine.SetVariableString("ConnectClient_RequiredVersion", "11.0.4", false);
        world.Engine.Packages.Add(new Package("BentleyConnect", unchecked((int)0x80070643)));

        var (root, states) = Start(world);

        FailureEntry failure = root.InstallationViewModel.Failure;
        Assert.Equal(InstallationState.Failed, states.Last());
        Assert.Equal(IxtadorBA.GetLocalizedString("Failure_BentleyConnect_Cause_Missing"), failure.Cause);
        Assert.Contains("11.0.4", failure.Resolution);
        Assert.True(failure.ResolutionUrlVisible);
        Assert.Equal(IxtadorBA.GetLocalizedString("Failure_BentleyConnect_ResolutionUrlLabel"), failure.ResolutionUrlLabel);
    }

    /// <summary>
    /// A line counts only when it names the Connect client package and its result is not zero; a
    /// null line is no failure.
    /// </summary>
    [Theory]
    [InlineData("[0A10:0B20][2026-12-14T06:00:00]i319: Applied execute package: BentleyConnect, result: 0x80070643, restart: None", true)]
    [InlineData("[0A10:0B20][2026-12-14T06:00:00]i319: Applied execute package: BentleyConnect, result: 0x000", false)]
    [InlineData("[0A10:0B20][2026-12-14T06:00:00]i319: Applied execute package: Core, result: 0x80070643", false)]
    [InlineData(null, false)]
    public void Connect_client_failure_line_needs_a_nonzero_result(string line, bool failed)
    {
        Assert.Equal(failed, BentleyConnectFailureHelper.IsFailureLine(line));
    }

    [Fact]
    public void Cancel_during_apply_stops_the_engine()
    {
        using var world = new SetupWorld();
        var root = new RootViewModel();
        root.ProgressViewModel.PropertyChanged += (s, e) =>
        {
            // At the first progress change while cancel is possible, the test cancels, so the
            // apply stops partway.
            if (e.PropertyName == nameof(ProgressViewModel.Progress) && root.CancelEnabled) root.Canceled = true;
        };
        world.Engine.Packages.Add(new Package("Core", 0));
        world.Engine.Packages.Add(new Package("Extra", 0));

        world.Engine.Detect();

        Assert.Equal(InstallationState.Failed, root.State);
        Assert.Equal(Hresult.FromWin32((int)EngineError.UserCanceled), world.Model.Result);
        Assert.Equal(string.Format(IxtadorBA.GetLocalizedString("IVM_Failed_Canceled"), "install"), root.InstallationViewModel.Failure.Cause);
        // The bundle log holds no applied line for Core, so the stop came before the first
        // package's result was logged.
        Assert.DoesNotContain("Applied execute package: Core", File.ReadAllText(world.Engine.GetVariableString("WixBundleLog")));
    }

    /// <summary>
    /// Exit 1 for maintenancecheck gives Conflict, a missing tool gives Error, and exit 2 gives
    /// LicServerOld. Quiet and passive runs, and Install, Repair and Modify alike, are blocked.
    /// </summary>
    [Theory]
    [InlineData("""[ "$1" = "maintenancecheck" ] && exit 1; exit 0""", Display.Quiet, LaunchAction.Install, "Conflict")]
    [InlineData(null, Display.Passive, LaunchAction.Repair, "Error")]
    [InlineData("exit 2", Display.Passive, LaunchAction.Modify, "LicServerOld")]
    public void Upgrade_is_blocked_by_any_maintenance_answer_but_NoConflict(string checker, Display display, LaunchAction action, string answer)
    {
        using var world = new SetupWorld(display, action);
        world.Engine.RelatedBundles.Add("25.2.0.900");
        // Without an install folder there is no license tool: the check still runs.
        if (checker != null)
        {
            world.Engine.SetVariableString("InstallFolder", world.Folder, false);
            world.WriteProgram("Bin/GeoLicense.exe", checker);
        }

        var (root, states) = Start(world);

        // A blocked upgrade goes from DetectedOlder straight to Failed and never reaches Applying.
        Assert.Equal(new[] { InstallationState.DetectedOlder, InstallationState.Failed }, states);
        Assert.Equal(LaunchAction.Unknown, world.Model.PlannedAction);
        Assert.Equal(Hresult.FromWin32(Hresult.Win32ErrorCode.NotSupported), world.Model.Result);
        Assert.False(root.InstallationViewModel.UpgradeCommand.CanExecute(null));
        Assert.Equal(root.InstallationViewModel.MaintenanceDescription, root.InstallationViewModel.Failure.Cause);
        // The cause is the maintenance warning for that answer, filled with the installed version
        // and the word upgrade.
        Assert.Equal(string.Format(IxtadorBA.GetLocalizedString("IVM_maintenanceWarningDescription_" + answer), "25.2.0.900", "upgrade"), root.InstallationViewModel.Failure.Cause);
    }
}
