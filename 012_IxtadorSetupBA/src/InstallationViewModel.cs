/*
 * Turns the bootstrapper engine's events into setup views. The constructor subscribes to four
 * engine events. DetectRelatedBundle compares the installed version with the bundle's version and
 * records the result. DetectComplete runs the trusted-storage and maintenance checks for an older
 * or newer install, then either shows language selection (full UI) or plans the command line's
 * action at once. Commands and PlanComplete drive planning into Apply, and ApplyComplete or Fail
 * sets root.State to Applied or Failed. The descriptions and ActionKey read the detected state,
 * installed version and check results that the event handlers store in fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using WixToolset.BootstrapperApplicationApi;

namespace Ixtador.Setup.BA
{
    /// <summary>
    /// Follows the engine's detect, plan and apply, moves RootViewModel.State and offers the
    /// commands and texts of the language, install, upgrade, downgrade, modify, trusted-storage,
    /// applied and failed views.
    /// </summary>
    public class InstallationViewModel : PropertyNotifyBase
    {
        /// <summary>
        /// The engine variable that InstallDirectory reads and writes; DetectComplete also takes
        /// the install folder from it for both checks.
        /// </summary>
        const string InstallFolderVariable = "InstallFolder";

        readonly RootViewModel root;
        Language selectedLanguage;
        /// <summary>
        /// Keeps DetectedAbsent when no related bundle is reported, or when a comparison matches
        /// none of the three handled cases.
        /// </summary>
        InstallationState detectedState = InstallationState.DetectedAbsent;
        string installedVersion;
        /// <summary>
        /// Both results start as new objects, so a read where no check ran (absent or same-version
        /// installs) finds no null.
        /// </summary>
        CheckResult trustedStorage = new CheckResult();
        CheckResult maintenance = new CheckResult();
        FailureEntry failure;
        bool restartRequired;

        public InstallationViewModel(RootViewModel root)
        {
            this.root = root;

            // English is preselected unless the UI language is one of the others.
            this.Languages = IxtadorBA.LanguageIds.Select(id => new Language(id)).ToList();
            int uiLanguage = Thread.CurrentThread.CurrentUICulture.LCID;
            // The match is by LCID against each language's id; an unmatched culture takes
            // Languages[0], so LanguageIds must not be empty.
            this.selectedLanguage = this.Languages.FirstOrDefault(l => l.LangId == uiLanguage) ?? this.Languages[0];

            BootstrapperApplication ba = IxtadorBA.Model.Bootstrapper;
            // Subscribing in the constructor means only events raised after this object exists
            // reach these handlers.
            ba.DetectRelatedBundle += this.DetectRelatedBundle;
            ba.DetectComplete += this.DetectComplete;
            ba.PlanComplete += this.PlanComplete;
            ba.ApplyComplete += this.ApplyComplete;

            this.LanguageContinueCommand = new RelayCommand(param => this.ShowDetectedState());
            this.InstallCommand = new RelayCommand(param => this.StartInstall());
            // Upgrade runs only when the maintenance check answered NoConflict; Install has no
            // such gate.
            this.UpgradeCommand = new RelayCommand(param => this.StartInstall(), param => this.maintenance.checkStatus == CheckStatus.NoConflict);
            this.ContinueInstallCommand = new RelayCommand(param => IxtadorBA.Plan(LaunchAction.Install));
            this.RepairCommand = new RelayCommand(param => IxtadorBA.Plan(LaunchAction.Repair));
            this.UninstallCommand = new RelayCommand(param => IxtadorBA.Plan(LaunchAction.Uninstall));
            // Repeats whatever action was last planned, such as Repair after a failed repair.
            this.TryAgainCommand = new RelayCommand(param => IxtadorBA.Plan(IxtadorBA.Model.PlannedAction));
        }

        /// <summary>Set once the engine has finished detecting; RootViewModel swaps views only after it.</summary>
        public bool DetectCompleted { get; private set; }

        /// <summary>The localized text of a resource key, for the views.</summary>
        public string this[string key] => IxtadorBA.GetLocalizedString(key);

        public List<Language> Languages { get; private set; }

        public Language SelectedLanguage
        {
            get { return this.selectedLanguage; }
            set
            {
                // A null, or a reselection of the current language, changes nothing and raises no
                // notification.
                if (value != null && value != this.selectedLanguage)
                {
                    this.selectedLanguage = value;
                    // The UI thread reads its strings through its UI culture.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(value.LangId);
                    this.OnPropertyChanged(nameof(this.SelectedLanguage));
                    // An empty name tells the views that every text changed.
                    this.OnPropertyChanged(string.Empty);
                }
            }
        }

        string BundleVersion => IxtadorBA.Model.Version.ToString();

        public string InstalledVersion => this.installedVersion;

        public string InstallDirectory
        {
            get
            {
                IEngine engine = IxtadorBA.Model.Engine;
                // Gives null when the variable is undefined; DetectComplete passes that null on to
                // both checks.
                return engine.ContainsVariable(InstallFolderVariable) ? engine.GetVariableString(InstallFolderVariable) : null;
            }
            set
            {
                IxtadorBA.Model.Engine.SetVariableString(InstallFolderVariable, value, false);
                this.OnPropertyChanged(nameof(this.InstallDirectory));
            }
        }

        public ICommand LanguageContinueCommand { get; private set; }
        public ICommand InstallCommand { get; private set; }
        public ICommand UpgradeCommand { get; private set; }
        public ICommand ContinueInstallCommand { get; private set; }
        public ICommand RepairCommand { get; private set; }
        public ICommand UninstallCommand { get; private set; }
        public ICommand TryAgainCommand { get; private set; }

        public string WelcomeDescription => string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("IVM_welcomeDescription_Install"), Verb("InstallCommand_Label"), this.BundleVersion);

        public string UpgradeDescription => string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("IVM_welcomeDescription_Upgrade"), Verb("UpgradeCommand_Label"), this.BundleVersion);

        /// <summary>
        /// The bundle version fills placeholder 0 and the installed version fills placeholder 1 of
        /// the first text; the second text only receives the installed version.
        /// </summary>
        public string DowngradeDescription => string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("IVM_downgradeDescription_1"), this.BundleVersion, this.installedVersion)
            + Environment.NewLine + Environment.NewLine
            + string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("IVM_downgradeDescription_2"), this.installedVersion);

        /// <summary>What the maintenance check found about the installed version.</summary>
        public string MaintenanceDescription => string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("IVM_maintenanceWarningDescription_" + this.maintenance.checkStatus), this.installedVersion, Verb("UpgradeCommand_Label"));

        /// <summary>The trusted-storage conflict and the servers the check named.</summary>
        public string TrustedStorageDescription => string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("IVM_tsWarningDescription_Conflict"), this.BundleVersion, Verb("InstallCommand_Label"))
            + Environment.NewLine + Environment.NewLine + (this.trustedStorage.details as string ?? "").TrimEnd(',');

        /// <summary>
        /// The key is built from ActionKey, for example "IVM_Applied_Update". The restart sentence
        /// is appended only when ApplyComplete reported that a restart is needed.
        /// </summary>
        public string AppliedDescription => IxtadorBA.GetLocalizedString("IVM_Applied_" + this.ActionKey)
            + (this.restartRequired ? Environment.NewLine + Environment.NewLine + string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("RestartDescription"), this.BundleVersion) : "");

        public FailureEntry Failure => this.failure;

        /// <summary>
        /// The resource suffix of the planned action: an install over an older version is an update.
        /// </summary>
        internal string ActionKey
        {
            get
            {
                switch (IxtadorBA.Model.PlannedAction)
                {
                    // With an older version detected and Install planned, the key is "Update"; on
                    // an absent install it is "Install".
                    case LaunchAction.Install: return this.detectedState == InstallationState.DetectedOlder ? "Update" : "Install";
                    case LaunchAction.Repair: return "Repair";
                    case LaunchAction.Uninstall: return "Uninstall";
                    default: return "UnknownAction";
                }
            }
        }

        /// <summary>A command's label as a verb for the descriptions, "_Install" giving "install".</summary>
        static string Verb(string labelKey) => IxtadorBA.GetLocalizedString(labelKey).Replace("_", "").ToLower(CultureInfo.CurrentCulture);

        void DetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            this.installedVersion = e.Version;
            // Comparison order is installed version first, bundle version second, so
            // OlderInstalled means the bundle is the newer one.
            switch (Utility.CompareProductVersions(e.Version, this.BundleVersion))
            {
                case VersionCompareResult.OlderInstalled:
                    this.detectedState = InstallationState.DetectedOlder;
                    break;
                case VersionCompareResult.SameVersion:
                    this.detectedState = InstallationState.DetectedPresent;
                    break;
                case VersionCompareResult.NewerInstalled:
                    this.detectedState = InstallationState.DetectedNewer;
                    break;
            }
        }

        void DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            // A failed detection skips the checks and the view choice and goes straight to the
            // failure view.
            if (!Hresult.Succeeded(e.Status))
            {
                this.Fail(e.Status);
                return;
            }

            // Same-version and absent installs run neither check, so their results stay as
            // constructed.
            if (this.detectedState == InstallationState.DetectedOlder || this.detectedState == InstallationState.DetectedNewer)
            {
                // An install over an installed version checks with the license tool it carries.
                string installFolder = this.InstallDirectory;
                this.trustedStorage = Utility.IxtadorTrustedStorageCheck(installFolder);
                if (this.detectedState == InstallationState.DetectedOlder)
                {
                    // Always run: without an install folder there is no tool, which answers Error.
                    DateTime built = File.GetLastWriteTime(typeof(IxtadorBA).Assembly.Location);
                    // The day, month and year of this assembly file's last write are passed
                    // separately. A missing install folder gives a null tool path rather than a
                    // combined one.
                    this.maintenance = Utility.IxtadorMaintenanceCheck(installFolder == null ? null : Path.Combine(installFolder, "Bin", "GeoLicense.exe"), built.Day, built.Month, built.Year);
                }
            }

            // Set before root.State changes, since view swapping waits on it.
            this.DetectCompleted = true;
            if (IxtadorBA.Model.Command.Display == Display.Full)
            {
                // Language selection comes first; its continue command then calls
                // ShowDetectedState.
                this.root.State = InstallationState.LanguageSelection;
            }
            else
            {
                // Without a full UI nobody picks an action: the command line's action runs.
                this.root.State = this.detectedState;
                LaunchAction action = IxtadorBA.Model.Command.Action;
                // For example, a silent upgrade over an older version whose check answered
                // Conflict fails with NotSupported and shows the maintenance text. Uninstall and
                // Layout are exempt.
                if (this.detectedState == InstallationState.DetectedOlder && this.maintenance.checkStatus != CheckStatus.NoConflict && action != LaunchAction.Uninstall && action != LaunchAction.Layout)
                {
                    // The maintenance check holds without a UI too: only NoConflict lets the upgrade go ahead.
                    this.Fail(Hresult.FromWin32(Hresult.Win32ErrorCode.NotSupported), new FailureEntry { Cause = this.MaintenanceDescription });
                }
                else if (action == LaunchAction.Layout)
                {
                    IxtadorBA.PlanLayout();
                }
                else
                {
                    IxtadorBA.Plan(action);
                }
            }
        }

        void ShowDetectedState()
        {
            // A layout request plans straight away instead of showing the detected view.
            if (IxtadorBA.Model.Command.Action == LaunchAction.Layout)
            {
                IxtadorBA.PlanLayout();
            }
            else
            {
                this.root.State = this.detectedState;
            }
        }

        /// <summary>Installs, upgrades or downgrades, unless the trusted-storage check found a conflict to show first.</summary>
        void StartInstall()
        {
            // After a conflict, the trusted-storage view's continue goes through
            // ContinueInstallCommand, which plans Install without checking again.
            if (this.trustedStorage.checkStatus == CheckStatus.Conflict)
            {
                this.OnPropertyChanged(nameof(this.TrustedStorageDescription));
                this.root.State = InstallationState.TrustedStorageCheck;
            }
            else
            {
                IxtadorBA.Plan(LaunchAction.Install);
            }
        }

        void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            if (Hresult.Succeeded(e.Status))
            {
                // Records the view state from which apply started, before Apply can change it.
                this.root.PreApplyState = this.root.State;
                // The engine gets the view's window handle to own its UI during apply.
                IxtadorBA.Model.Engine.Apply(this.root.ViewWindowHandle);
            }
            else
            {
                this.Fail(e.Status);
            }
        }

        void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // The engine gets this back through Quit when Run ends.
            IxtadorBA.Model.Result = e.Status;
            if (Hresult.Succeeded(e.Status))
            {
                this.restartRequired = e.RestartRequired;
                this.OnPropertyChanged(nameof(this.AppliedDescription));
                this.root.State = InstallationState.Applied;
            }
            else
            {
                this.Fail(e.Status);
            }
        }

        /// <summary>
        /// Shows why setup failed: the given entry, else the user's cancel, else the connect client's
        /// own failure when the engine log has it, else the planned action's failure text.
        /// </summary>
        void Fail(int status, FailureEntry? entry = null)
        {
            // The status becomes the engine result even when an explicit entry supplies the text.
            IxtadorBA.Model.Result = status;
            IEngine engine = IxtadorBA.Model.Engine;
            // Formats as eight lowercase hex digits, so a negative HRESULT is logged as its
            // unsigned bit pattern.
            engine.Log(LogLevel.Error, string.Format(CultureInfo.InvariantCulture, "Setup failed: 0x{0:x8}", status));
            string log = engine.ContainsVariable("WixBundleLog") ? engine.GetVariableString("WixBundleLog") : null;
            if (entry.HasValue)
            {
                this.failure = entry.Value;
            }
            else if (status == Hresult.FromWin32((int)EngineError.UserCanceled))
            {
                // "Install" and "UnknownAction" both fall to the install label; for example, a
                // canceled update reads with the upgrade verb.
                string label = this.ActionKey switch { "Repair" => "RepairCommand_Label", "Uninstall" => "UninstallCommand_Label", "Update" => "UpgradeCommand_Label", _ => "InstallCommand_Label" };
                this.failure = new FailureEntry { Cause = string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("IVM_Failed_Canceled"), Verb(label)) };
            }
            else if (!string.IsNullOrEmpty(log) && File.Exists(log) && File.ReadLines(log).Any(BentleyConnectFailureHelper.IsFailureLine))
            {
                this.failure = BentleyConnectFailureHelper.BuildFailureEntry();
            }
            else
            {
                // Carries a resource key instead of finished text; for example, a failed repair
                // gives "IVM_Failed_Repair".
                this.failure = new FailureEntry { CauseKey = "IVM_Failed_" + this.ActionKey };
            }
            this.OnPropertyChanged(nameof(this.Failure));
            // The state is switched last, after Failure has been updated and announced.
            this.root.State = InstallationState.Failed;
        }
    }
}
