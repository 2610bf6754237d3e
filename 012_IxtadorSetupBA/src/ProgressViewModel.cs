/*
 * Subscribes to the bootstrapper's ApplyBegin and Progress events when built and relays them to
 * the shared RootViewModel and the bound view. At ApplyBegin it clears Canceled, zeroes Progress,
 * shows the preparing text and moves the root to Applying. On each Progress event it copies the
 * overall percentage and package id, and hands the root's Canceled flag back to the engine.
 */
using System;
using WixToolset.BootstrapperApplicationApi;

namespace Ixtador.Setup.BA
{
    /// <summary>
    /// Follows the engine's apply for the progress view and passes the user's cancel on to it.
    /// </summary>
    public class ProgressViewModel : PropertyNotifyBase
    {
        readonly RootViewModel root;
        int progress;
        string status;

        public ProgressViewModel(RootViewModel root)
        {
            this.root = root;

            BootstrapperApplication ba = IxtadorBA.Model.Bootstrapper;
            ba.ApplyBegin += this.ApplyBegin;
            ba.Progress += this.ApplyProgress;
        }

        public int Progress
        {
            get { return this.progress; }
            private set
            {
                this.progress = value;
                this.OnPropertyChanged(nameof(this.Progress));
            }
        }

        /// <summary>The package being applied, or that setup is preparing.</summary>
        public string Status
        {
            get { return this.status; }
            private set
            {
                this.status = value;
                this.OnPropertyChanged(nameof(this.Status));
            }
        }

        /// <summary>
        /// The view re-reads this only when ApplyBegin raises its change, so it shows the ActionKey
        /// as it stands when apply begins.
        /// </summary>
        public string Description => IxtadorBA.GetLocalizedString("PVM_ProgressDescription_" + this.root.InstallationViewModel.ActionKey);

        void ApplyBegin(object sender, EventArgs e)
        {
            this.root.Canceled = false;
            this.Progress = 0;
            this.Status = IxtadorBA.GetLocalizedString("PVM_StatusPreparing");
            this.OnPropertyChanged(nameof(this.Description));
            this.root.State = InstallationState.Applying;
        }

        void ApplyProgress(object sender, ProgressEventArgs e)
        {
            this.Progress = e.OverallPercentage;
            this.Status = e.PackageId;
            // Cancel is handed back on every progress event, so a cancel set on the root reaches
            // the engine at the next one.
            e.Cancel = this.root.Canceled;
        }
    }
}
