/*
 * Runs the bootstrapper UI. Run builds the shared Model and a WPF dispatcher, shows the root
 * window for Full or Passive display and starts detection. It then blocks in the dispatcher loop
 * until that loop is shut down, deletes Model.LogFile and quits the engine with Model.Result.
 * Model, RootView and Dispatcher are static so other classes reach the running state here; they
 * hold values only after Run sets them. Strings and files are looked up for the UI culture, then
 * its parent, then English. Startup diagnostics go to a text file that starts in the temp folder
 * and later moves beside the engine's log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Controls;
using WixToolset.BootstrapperApplicationApi;
using System.Windows.Input;
using System.Windows.Threading;
using System.Diagnostics;
using WinForms = System.Windows.Forms;
using WPF = System.Windows;

namespace Ixtador.Setup.BA
{
    public class IxtadorBA : BootstrapperApplication
    {
        /// <summary>
        /// Built on the first GetLocalizedString call: one ResourceManager per LanguageIds entry,
        /// keyed by CultureInfo. A fresh CultureInfo for a listed LCID finds its entry because
        /// CultureInfo compares by value.
        /// </summary>
        static Dictionary<CultureInfo, ResourceManager> resources_;
        /// <summary>The LCIDs that have a string table, English first.</summary>
        internal static readonly int[] LanguageIds = { 1033, 0x0a, 0x0c, 0x0804, 0x0416, 0x0407, 0x0011 };
        /// <summary>
        /// Handed over in OnCreate; Run reads both, so OnCreate must have run first.
        /// </summary>
        IEngine engine;
        IBootstrapperCommand command;
        /// <summary>
        /// Null until the first DiagLog call points it at a file in the temp folder;
        /// SetDiagLogPathFromEngine_ later moves it beside the engine log.
        /// </summary>
        static string diagLogPath = null;

        /// <summary>
        /// Set once in Run; Utility reaches the engine through it, so its logging helpers need Run
        /// to have started.
        /// </summary>
        public static Model Model { get; private set; }
        public static RootView RootView { get; private set; }
        /// <summary>
        /// The dispatcher of the thread that runs Run; BrowseLayoutDirectory marshals onto it, and
        /// its loop keeps Run alive.
        /// </summary>
        public static Dispatcher Dispatcher { get; private set; }

        public static CultureInfo DefaultCulture
        {
            get
            {
                return new System.Globalization.CultureInfo(1033);
            }
        }

        public IxtadorBA()
        {
        }

        protected override void OnCreate(CreateEventArgs args)
        {
            base.OnCreate(args);

            this.engine = args.Engine;
            this.command = args.Command;
        }

        /// <summary>
        /// Opens uri through the shell with its default handler and shows a wait cursor meanwhile;
        /// the finally restores the cursor even if Start throws. It needs RootView, which Run sets
        /// only when a window is shown.
        /// </summary>
        public static void LaunchUrl(string uri)
        {
            var previous = RootView.Cursor;

            RootView.Cursor = Cursors.Wait;
            try
            {
                new Process()
                {
                    StartInfo =
                    {
                        FileName = uri,
                        UseShellExecute = true,
                        Verb = "open"
                    }
                }.Start();
            }
            finally
            {
                RootView.Cursor = previous;
            }
        }

        /// <summary>
        /// Records the requested action in Model.PlannedAction before asking the engine to plan it.
        /// </summary>
        public static void Plan(LaunchAction action)
        {
            Model.PlannedAction = action;
            Model.Engine.Plan(action);
        }

        /// <summary>
        /// Chooses where the layout goes, then plans Model.Command.Action. A directory given on the
        /// command line is used directly. Otherwise the current directory is the default, and with
        /// a full UI the user confirms or changes it in a folder dialog.
        /// </summary>
        public static void PlanLayout()
        {
            if (String.IsNullOrEmpty(Model.Command.LayoutDirectory))
            {
                // Without a layout directory on the command line, the current directory is the
                // default. Without a full UI nobody picks another, so the layout is planned there.
                Model.LayoutDirectory = Directory.GetCurrentDirectory();

                if (Model.Command.Display == Display.Full)
                {
                    BrowseLayoutDirectory();
                }
                else
                {
                    Plan(Model.Command.Action);
                }
            }
            else
            {
                // The command-line directory is written to the engine variable as given, without
                // checking that it exists.
                Model.LayoutDirectory = Model.Command.LayoutDirectory;

                Plan(Model.Command.Action);
            }
        }

        /// <summary>
        /// Kept out of PlanLayout so that a layout without a full UI also runs where WPF's
        /// dispatcher can't be loaded (the tests on Linux).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void BrowseLayoutDirectory()
        {
            // always recreate a new browser dialog due to the weird modal closing code
            // occuring in the WinForms implementation.
            Dispatcher.Invoke(new Action(() =>
            {
                // Invoke runs this on the dispatcher thread and blocks the caller until the dialog
                // closes.
                WinForms.FolderBrowserDialog browser = new WinForms.FolderBrowserDialog();

                browser.RootFolder = Environment.SpecialFolder.MyComputer;
                browser.SelectedPath = Model.LayoutDirectory;

                var result = browser.ShowDialog();
                if (result == WinForms.DialogResult.OK)
                {
                    Model.LayoutDirectory = browser.SelectedPath;

                    Plan(Model.Command.Action);
                }
                else
                {
                    // Cancelling the dialog plans nothing and closes the main window instead.
                    RootView.Close();
                }
            }));
        }

        /// <summary>
        /// Resolves name in up to three steps: the exact culture's table, then the neutral parent's
        /// table for a specific culture, then the English table. A specific culture that is not in
        /// LanguageIds but whose parent LCID is listed gets the parent's string. If even the
        /// English table lacks name, null is returned.
        /// </summary>
        private static string GetLocalizedString(string name, CultureInfo ci)
        {
            string result = null;

            if (resources_ == null)
            {
                DiagLog("GetLocalizedString: initializing resource managers...");
                resources_ = new Dictionary<CultureInfo, ResourceManager>();

                foreach (int cultureCode in LanguageIds)
                {
                    // The base name embeds the LCID in decimal, so the embedded resources must be
                    // named Strings-<LCID>, for example Strings-1033.
                    resources_.Add(new CultureInfo(cultureCode), new ResourceManager(String.Format("Ixtador.Setup.BA.Resources.Strings-{0}", cultureCode), Assembly.GetExecutingAssembly()));
                }
                DiagLog("GetLocalizedString: resource managers initialized.");
            }

            DiagLog(string.Format("GetLocalizedString: looking up '{0}' for culture {1} (LCID={2})", name, ci.Name, ci.LCID));

            if (resources_.ContainsKey(ci))
            {
                DiagLog(string.Format("GetLocalizedString: found ResourceManager for culture {0}, calling GetString...", ci.Name));
                result = resources_[ci].GetString(name);
                DiagLog(string.Format("GetLocalizedString: GetString returned: {0}", result != null ? "'" + result + "'" : "null"));
            }
            else
            {
                DiagLog(string.Format("GetLocalizedString: no ResourceManager for culture {0}", ci.Name));
            }

            // A neutral culture's parent is the invariant culture, so only specific cultures take
            // this step.
            if (result == null && !ci.IsNeutralCulture && resources_.ContainsKey(ci.Parent))
            {
                DiagLog(string.Format("GetLocalizedString: trying parent culture {0}", ci.Parent.Name));
                result = resources_[ci.Parent].GetString(name);
            }

            if (result == null)
            {
                DiagLog(string.Format("GetLocalizedString: falling back to English"));
                // DefaultCulture (1033) must stay in LanguageIds, because without it this indexer
                // throws KeyNotFoundException.
                result = resources_[DefaultCulture].GetString(name);
            }

            return result;
        }

        public static string GetLocalizedString(string name)
        {
            return GetLocalizedString(name, Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Fills {0} in filenamePattern with an LCID and falls back like GetLocalizedString:
        /// culture, then parent for specific cultures, then English. For example, pattern
        /// text.{0}.rtf with LCID 1033 gives text.1033.rtf. The English path is returned without
        /// checking that the file exists.
        /// </summary>
        private static string GetLocalizedFilePath(string folder, string filenamePattern, CultureInfo ci)
        {
            var result = Path.Combine(folder, String.Format(filenamePattern, ci.LCID));

            if (!File.Exists(result))
            {
                if (!ci.IsNeutralCulture)
                {
                    result = Path.Combine(folder, String.Format(filenamePattern, ci.Parent.LCID));
                    if (File.Exists(result))
                    {
                        return result;
                    }
                }

                result = Path.Combine(folder, String.Format(filenamePattern, DefaultCulture.LCID));
            }

            return result;
        }

        public static string GetLocalizedFilePath(string folder, string fileNamePattern)
        {
            return GetLocalizedFilePath(folder, fileNamePattern, Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Write diagnostic messages to a persistent log file for debugging BA startup issues.
        /// Written to %TEMP%\GeoStudio_BA_diag.log before the BA logger is available.
        /// </summary>
        internal static void DiagLog(string message)
        {
            // Every exception is swallowed, so a logging failure loses that line but never reaches
            // the caller.
            try
            {
                if (diagLogPath == null)
                {
                    diagLogPath = Path.Combine(Path.GetTempPath(), "GeoStudio_BA_diag.log");
                }
                // Each call opens, appends and closes the file, so earlier lines survive a crash;
                // the timestamps carry the time of day only.
                File.AppendAllText(diagLogPath, $"[{DateTime.Now:HH:mm:ss.fff}] {message}\r\n");
            }
            catch { }
        }

        /// <summary>
        /// After the engine is available, move the diagnostic log next to the Burn log for unified viewing.
        /// </summary>
        internal static void SetDiagLogPathFromEngine_()
        {
            // For an engine log X.log the new file is X_ba.log in the same folder. Lines already
            // written are appended there and the old file is deleted. Nothing changes if Model,
            // the engine or the WixBundleLog variable is missing, or if the variable is empty.
            try
            {
                IEngine engine = Model?.Engine;
                if (engine == null || !engine.ContainsVariable("WixBundleLog"))
                {
                    return;
                }

                string burnLog = engine.GetVariableString("WixBundleLog");
                if (!string.IsNullOrEmpty(burnLog))
                {
                    string dir = Path.GetDirectoryName(burnLog);
                    string baseName = Path.GetFileNameWithoutExtension(burnLog);
                    string newPath = Path.Combine(dir, baseName + "_ba.log");

                    // This is skipped when the path is already the target, so a second call does
                    // not copy the file onto itself.
                    if (diagLogPath != null && File.Exists(diagLogPath) && diagLogPath != newPath)
                    {
                        string previous = File.ReadAllText(diagLogPath);
                        File.AppendAllText(newPath, previous);
                        try { File.Delete(diagLogPath); } catch { }
                    }

                    diagLogPath = newPath;
                    DiagLog("DiagLog path switched to co-locate with Burn log.");
                }
            }
            catch (Exception ex)
            {
                DiagLog($"SetDiagLogPathFromEngine_ failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Splits on spaces and tabs and matches /DebuggerAttach or -DebuggerAttach ignoring case.
        /// For example, "-quiet /debuggerattach" returns true, while "/DebuggerAttach=1" does not;
        /// null or empty input returns false.
        /// </summary>
        private static bool HasDebuggerAttachArg_(string commandLine)
        {
            if (string.IsNullOrEmpty(commandLine))
            {
                return false;
            }

            foreach (string arg in commandLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (string.Equals(arg, "/DebuggerAttach", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(arg, "-DebuggerAttach", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        protected override void Run()
        {
            // The debugger check comes first so that a debugger attached here sees everything that
            // follows in Run.
            DiagLog("BA CommandLine: [" + command.CommandLine + "]");
            if (HasDebuggerAttachArg_(command.CommandLine))
            {
                DiagLog("/DebuggerAttach detected (early), launching debugger...");
                engine.Log(LogLevel.Verbose, "/DebuggerAttach detected (early), launching debugger...");
                if (!Debugger.IsAttached)
                {
                    // Launch prompts to attach a debugger and returns whether one attached; that
                    // result is ignored, and setup goes on either way.
                    Debugger.Launch();
                }
            }

            DiagLog("Run() entered.");

            engine.Log(LogLevel.Verbose, "Running GeoStudio Setup BA.");

            // Catch unhandled exceptions in background threads so the BA logs them
            // instead of dying silently (which would make us think the process is stuck).
            AppDomain.CurrentDomain.UnhandledException += (s, args) =>
            {
                // ExceptionObject may be something other than an Exception; ex is then null and
                // the logged text ends empty.
                var ex = args.ExceptionObject as Exception;
                DiagLog($"BA unhandled exception: {ex}");
                try { engine.Log(LogLevel.Error, string.Format(CultureInfo.InvariantCulture, "BA unhandled exception: {0}", ex)); } catch { }
            };

            Model = new Model(this, engine, this.command);
            // CurrentDispatcher creates or returns this thread's dispatcher; the window, the
            // handlers below and Dispatcher.Run all use this one.
            Dispatcher = Dispatcher.CurrentDispatcher;
            DiagLog("Model and Dispatcher created.");

            // Capture burn log path so our BA diag log can be co-located in logs-artifact.
            SetDiagLogPathFromEngine_();

            // The Application is created only if none exists. OnExplicitShutdown stops WPF from
            // ending the application when windows close, so the loop's end stays with this code.
            if (WPF.Application.Current == null)
            {
                DiagLog("Creating WPF Application instance...");
                WPF.Application application = new WPF.Application();
                application.ShutdownMode = WPF.ShutdownMode.OnExplicitShutdown;
                DiagLog("Application.Current created.");
            }

            // Setting Handled to true keeps the dispatcher loop running after an exception on the
            // UI thread, so such errors are only logged.
            Dispatcher.UnhandledException += (s, args) =>
            {
                DiagLog($"BA dispatcher exception: {args.Exception}");
                try { engine.Log(LogLevel.Error, string.Format(CultureInfo.InvariantCulture, "BA dispatcher exception: {0}", args.Exception)); } catch { }
                args.Handled = true;
            };

            RootViewModel rootViewModel = new RootViewModel();
            DiagLog("RootViewModel created.");
            if (Model.Command.Display != Display.Full)
            {
                // Without a full UI nobody closes the window (Quiet has none), so the loop ends
                // once setup has applied or failed.
                rootViewModel.PropertyChanged += (s, args) =>
                {
                    // InvokeShutdown makes Dispatcher.Run return, which lets Run delete the log
                    // and quit the engine.
                    if (args.PropertyName == nameof(RootViewModel.State) &&
                        (rootViewModel.State == InstallationState.Applied || rootViewModel.State == InstallationState.Failed))
                    {
                        Dispatcher.InvokeShutdown();
                    }
                };
            }
            engine.Log(LogLevel.Verbose, "RootViewModel created.");

            if (Model.Command.Display == Display.Full ||
                Model.Command.Display == Display.Passive)
            {
                DiagLog("Creating UI...");
                engine.Log(LogLevel.Verbose, "Creating a UI.");
                try
                {
                    DiagLog("Calling new RootView()...");
                    RootView = new RootView(rootViewModel);
                    DiagLog("RootView created OK.");
                    engine.Log(LogLevel.Verbose, "RootView created, calling Show().");
                    DiagLog("Calling RootView.Show()...");
                    RootView.Show();
                    DiagLog("RootView.Show() returned.");
                    DiagLog($"RootView.IsVisible={RootView.IsVisible}, IsLoaded={RootView.IsLoaded}");
                    engine.Log(LogLevel.Verbose, "RootView.Show() returned.");
                }
                catch (Exception ex)
                {
                    // The failure is logged and not rethrown, so detection still starts; RootView
                    // stays null if its constructor threw.
                    DiagLog($"Failed to create/show RootView: {ex}");
                    engine.Log(LogLevel.Error, string.Format(CultureInfo.InvariantCulture, "Failed to create/show RootView: {0}", ex));
                }
            }

            engine.Detect();
            DiagLog("Detect() called.");
            engine.Log(LogLevel.Verbose, "Detect() called.");

            DiagLog("Entering Dispatcher.Run().");
            engine.Log(LogLevel.Verbose, "Entering Dispatcher.Run().");
            try
            {
                // Blocks until the dispatcher is shut down; an exception thrown out of the loop is
                // logged, and Run goes on to clean up.
                Dispatcher.Run();
            }
            catch (Exception ex)
            {
                DiagLog($"Dispatcher.Run() threw: {ex}");
            }
            DiagLog("Dispatcher.Run() exited.");
            engine.Log(LogLevel.Verbose, "Dispatcher.Run() exited.");

            // The log file named in Model is deleted if present, and Model.Result is passed to the
            // engine as the exit code.
            Utility.DeleteFile(Model.LogFile);
            engine.Quit(Model.Result);
        }

        #region View instantiation
        /// <summary>
        /// Each view below is created on first access, and the same instance is returned
        /// afterwards, so a view keeps its state between navigations. Being WPF controls, they must
        /// be created on the UI thread.
        /// </summary>
        static UserControl languageSelectionView;

        public static UserControl LanguageSelectionView
        {
            get
            {
                if (languageSelectionView == null)
                {
                    languageSelectionView = new View.LanguageSelectionView();
                }
                return languageSelectionView;
            }
        }

        static UserControl installView;

        public static UserControl InstallView
        {
            get
            {
                if (installView == null)
                {
                    installView = new View.InstallView();
                }

                return installView;
            }
        }

        static UserControl upgradeView;

        public static UserControl UpgradeView
        {
            get
            {
                if (upgradeView == null)
                {
                    upgradeView = new View.UpgradeView();
                }

                return upgradeView;
            }
        }

        static UserControl downgradeView;

        public static UserControl DowngradeView
        {
            get
            {
                if (downgradeView == null)
                {
                    downgradeView = new View.DowngradeView();
                }

                return downgradeView;
            }
        }

        static UserControl progressView;

        public static UserControl ProgressView
        {
            get
            {
                if (progressView == null)
                {
                    progressView = new View.ProgressView();
                }

                return progressView;
            }
        }

        static UserControl modifyView;

        public static UserControl ModifyView
        {
            get
            {
                if (modifyView == null)
                {
                    modifyView = new View.ModifyView();
                }

                return modifyView;
            }
        }

        static UserControl trustedStorageView;

        public static UserControl TrustedStorageView
        {
            get
            {
                if (trustedStorageView == null)
                {
                    trustedStorageView = new View.TrustedStorageView();
                }

                return trustedStorageView;
            }
        }

        static UserControl appliedView;

        public static UserControl AppliedView
        {
            get
            {
                if (appliedView == null)
                {
                    appliedView = new View.AppliedView();
                }

                return appliedView;
            }
        }

        static UserControl failedView;

        public static UserControl FailedView
        {
            get
            {
                if (failedView == null)
                {
                    failedView = new View.FailedView();
                }

                return failedView;
            }
        }
        #endregion
    }
}
