/*
 * Holds the installer's top-level UI state: the current InstallationState, the cancel flag, the
 * two child view models and the window handle. Setting State raises notifications for State and
 * CancelEnabled, and once detection has completed under full display it queues a re-render of
 * RootView on the dispatcher. GetCurrentView maps each state to one of the view instances held on
 * IxtadorBA. The cancel command asks the user to confirm and can run only while applying. A
 * SelectedLanguage change in InstallationViewModel re-announces Title and the cancel labels, so
 * bindings re-read the localized strings.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixtador.Setup.BA
{
    public class RootViewModel : PropertyNotifyBase
    {
        private ICommand cancelCommand;
        private ICommand closeCommand;
        /// <summary>
        /// Both fields are volatile, so a read from another thread sees the latest write without a
        /// lock.
        /// </summary>
        private volatile bool canceled;
        private volatile InstallationState state;

        public InstallationState PreApplyState { get; set; }

        public InstallationViewModel InstallationViewModel { get; private set; }

        public ProgressViewModel ProgressViewModel { get; private set; }

        /// <summary>
        /// Gets the window handle of the hosting RootView instance. May be null.
        /// </summary>
        public IntPtr ViewWindowHandle { get; set; }

        public RootViewModel()
        {
            this.InstallationViewModel = new InstallationViewModel(this);
            // This subscription forwards language changes so the localized properties below are
            // re-read.
            this.InstallationViewModel.PropertyChanged += InstallationViewModel_PropertyChanged;

            this.ProgressViewModel = new ProgressViewModel(this);
        }

        public ICommand CloseCommand
        {
            get
            {
                if (this.closeCommand == null)
                {
                    // The command is created on first access and then cached, so every binding
                    // shares one instance.
                    this.closeCommand = new RelayCommand(param =>
                    {
                        // Cannot close GeoStudioBA here, shut down occurs on return of the BootstrapperApplication.Main method.
                        IxtadorBA.RootView.Close();
                    });
                }

                return this.closeCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    // Canceled becomes true only when the user answers Yes; a No answer writes
                    // false. The command can run only while State is Applying.
                    this.cancelCommand = new RelayCommand(param =>
                    {
                        //Determine if we want to cancel
                        this.Canceled = MessageBoxResult.Yes == MessageBox.Show(IxtadorBA.RootView, IxtadorBA.GetLocalizedString("Messagebox_CancelWarning"), this.Title, MessageBoxButton.YesNo, MessageBoxImage.Error);
                    }, param => this.State == InstallationState.Applying);
                }

                return this.cancelCommand;
            }
        }

        /// <summary>
        /// CancelEnabled is derived from State through CanExecute, so the State setter has to raise
        /// its notification by hand.
        /// </summary>
        public bool CancelEnabled => this.CancelCommand.CanExecute(this);

        public bool Canceled
        {
            get { return this.canceled; }
            set
            {
                // The equality check means that setting the same value again raises no
                // notification.
                if (this.canceled != value)
                {
                    this.canceled = value;
                    this.OnPropertyChanged(nameof(this.Canceled));
                }
            }
        }

        public InstallationState State
        {
            get { return this.state; }
            set
            {
                // Assigning the current state again returns early, with no notifications and no
                // re-render.
                if (this.state != value)
                {
                    this.state = value;
                    this.OnPropertyChanged(nameof(this.State));
                    this.OnPropertyChanged(nameof(this.CancelEnabled));

                    // Re-render the inner view now that detection finished.
                    // Use BeginInvoke so it runs after the current rendering pass
                    // instead of synchronously inside a PropertyChanged handler.
                    if (this.InstallationViewModel.DetectCompleted &&
                        IxtadorBA.Model.Command.Display == WixToolset.BootstrapperApplicationApi.Display.Full)
                    {
                        // The re-render is skipped until DetectCompleted is true, and also for any
                        // display mode other than Full.
                        UpdateInnerViewLater();
                    }
                }
            }
        }

        /// <summary>
        /// Kept out of the State setter so that the state logic also runs where WPF's dispatcher
        /// can't be loaded (the tests on Linux).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateInnerViewLater()
        {
            // BeginInvoke queues the work without waiting, and RootView is checked when the
            // callback runs, not when it is queued.
            IxtadorBA.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (IxtadorBA.RootView != null)
                        IxtadorBA.RootView.UpdateInnerView();
                }
                catch (Exception ex)
                {
                    IxtadorBA.DiagLog($"UpdateInnerView exception: {ex}");
                }
            }));
        }

        public UserControl GetCurrentView()
        {
            // This switch reads the backing field directly; an unlisted state falls to the default
            // case.
            switch (this.state)
            {
                case InstallationState.LanguageSelection: return IxtadorBA.LanguageSelectionView;
                case InstallationState.DetectedAbsent:    return IxtadorBA.InstallView;
                case InstallationState.DetectedNewer:     return IxtadorBA.DowngradeView;
                case InstallationState.DetectedOlder:     return IxtadorBA.UpgradeView;
                case InstallationState.DetectedPresent:   return IxtadorBA.ModifyView;
                case InstallationState.TrustedStorageCheck: return IxtadorBA.TrustedStorageView;
                case InstallationState.Applying:          return IxtadorBA.ProgressView;
                case InstallationState.Applied:           return IxtadorBA.AppliedView;
                case InstallationState.Failed:            return IxtadorBA.FailedView;
                // Null here reaches RootView.UpdateInnerView, which passes it to ShowView
                // unchanged.
                default:                                  return null;
            }
        }

        /// <summary>
        /// The localized Title string is used as a format, with the model's Version as argument 0.
        /// </summary>
        public string Title => string.Format(CultureInfo.CurrentCulture, IxtadorBA.GetLocalizedString("Title"), IxtadorBA.Model.Version);

        public string CancelCommand_Label => IxtadorBA.GetLocalizedString("CancelCommand_Label");

        public string CancelCommand_ToolTip => IxtadorBA.GetLocalizedString("CancelCommand_ToolTip");

        private void InstallationViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to SelectedLanguage matters; other properties of the installation view
            // model are ignored.
            if (e.PropertyName == "SelectedLanguage")
            {
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged(nameof(CancelCommand_Label));
                OnPropertyChanged(nameof(CancelCommand_ToolTip));
            }
        }
    }
}
