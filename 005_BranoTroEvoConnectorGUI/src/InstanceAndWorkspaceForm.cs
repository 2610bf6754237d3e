/*
 * Implements the instance-and-workspace view as a WinForms panel: a presenter subscribes to the
 * interface events and drives the controls through the explicit interface methods. Control Enabled
 * flags double as state: cbInstance.Enabled gates instance events, selection and list filling,
 * lblUserInstance.Enabled gates the instance label, and ToggleQueryInProgress flips both combo
 * boxes while a query runs. Errors go to one LinkLabel whose optional link carries a URL that the
 * click handler opens.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BranoTro.Evo.ConnectorGUI
{
    public partial class InstanceAndWorkspaceForm : FormWithExternalParent, IInstanceAndWorkspaceView
    {
        /// <summary>
        /// Win32 combo box message that sets the grey cue text shown while nothing is selected.
        /// </summary>
        const int CB_SETCUEBANNER = 0x1703;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);

        public InstanceAndWorkspaceForm(IntPtr parentWinHandle) : base(parentWinHandle)
        {
            // Must run first, because reading Handle below needs the controls to exist and creates
            // the native window the message is sent to.
            InitializeComponent();

            // Placeholder text for the combo boxes
            SendMessage(cbInstance.Handle, CB_SETCUEBANNER, 0, "Select instance...");
            SendMessage(cbWorkspace.Handle, CB_SETCUEBANNER, 0, "Select workspace...");
        }

        private void LblError_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only links added by ShowErrorWithLink carry a string in LinkData; the designer's
            // empty LinkArea means plain errors have none.
            if (e.Link?.LinkData is string linkData)
            {
                e.Link.Visited = true;
                try
                {
                    // UseShellExecute hands the URL to the shell, which opens it in the default
                    // browser.
                    Process.Start(new ProcessStartInfo(linkData) { UseShellExecute = true });
                }
                catch (Exception)
                {
                    // Any failure to launch falls back to showing the URL so the user can open it
                    // by hand.
                    MessageBox.Show(
                        this,
                        "Could not open the link in your default browser. " +
                        "You can navigate to it manually:" + Environment.NewLine + linkData,
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// These events forward straight to control events; remove is empty, so a handler once
        /// added cannot be detached.
        /// </summary>
        event EventHandler IInstanceAndWorkspaceView.CancelClicked
        {
            add => btnCancel.Click += value;
            remove { }
        }

        event EventHandler<int> IInstanceAndWorkspaceView.InstanceSelected
        {

            add => cbInstance.SelectedValueChanged += (sender, e) =>
            {
                if (cbInstance.Enabled)
                { // This prevents user event firing at initialization
                    // Passes the zero-based index into the list given to SetInstances, not the
                    // text.
                    value.Invoke(sender, cbInstance.SelectedIndex);
                }
            };
            remove { }
        }


        event EventHandler<int> IInstanceAndWorkspaceView.WorkspaceSelected
        {
            add => cbWorkspace.SelectedValueChanged += (sender, e) =>
            {
                // Unlike instances there is no Enabled check, so clearing the selection reaches
                // subscribers with index -1.
                value.Invoke(sender, cbWorkspace.SelectedIndex);
            };
            remove { }
        }

        event EventHandler IInstanceAndWorkspaceView.OKClicked
        {
            add => btnOK.Click += value;
            remove { }
        }

        void IInstanceAndWorkspaceView.SelectInstance(string instance)
        {
            // Both branches may run; which controls are active is set by EnableInstanceComboBox
            // and EnableInstanceLabel.
            if (cbInstance.Enabled)
            {
                cbInstance.SelectedItem = instance;
            }

            if (lblUserInstance.Enabled)
            {
                lblUserInstance.Text = instance;
            }
        }

        void IInstanceAndWorkspaceView.SelectWorkspace(string workspace)
        {
            cbWorkspace.SelectedItem = workspace;
        }

        void IInstanceAndWorkspaceView.ClearWorkspaceSelection()
        {
            // Index -1 clears the selection, so no entry stays selected.
            cbWorkspace.SelectedIndex = -1;
        }

        void IInstanceAndWorkspaceView.EnableOKButton(bool enable)
        {
            btnOK.Enabled = enable;
        }

        void IInstanceAndWorkspaceView.EnableInstanceLabel(bool enable)
        {
            lblUserInstance.Visible = enable;
            // Enabled is set along with Visible because SelectInstance and SetInstances test
            // Enabled to decide whether to write the label.
            lblUserInstance.Enabled = enable;
        }

        void IInstanceAndWorkspaceView.EnableInstanceComboBox(bool enable)
        {
            cbInstance.Visible = enable;
            // Same pairing: Enabled also gates InstanceSelected, SelectInstance and SetInstances.
            cbInstance.Enabled = enable;
        }

        void IInstanceAndWorkspaceView.EnableWorkspaceComboBox(bool enable)
        {
            cbWorkspace.Enabled = enable;
        }

        void IInstanceAndWorkspaceView.SetInstances(List<string> instances)
        {
            if (cbInstance.Enabled)
            { // This prevents combobox entries being replaced each time
                cbInstance.Items.Clear();
                cbInstance.Items.AddRange(instances.ToArray());
            }

            if (lblUserInstance.Enabled)
            {
                // Shows the first instance only; an empty list throws here.
                lblUserInstance.Text = instances[0];
            }
        }

        void IInstanceAndWorkspaceView.SetWorkspaces(List<string> workspaces)
        {
            // Clearing before adding keeps repeated calls from duplicating entries.
            cbWorkspace.Items.Clear();
            cbWorkspace.Items.AddRange(workspaces.ToArray());
        }

        void IInstanceAndWorkspaceView.ToggleQueryInProgress(bool queryOn)
        {
            pbQuery.Visible = queryOn;
            // With the instance combo disabled, selection changes during a query raise no
            // InstanceSelected.
            cbInstance.Enabled = !queryOn;
            cbWorkspace.Enabled = !queryOn;
        }

        private void ResetErrorState()
        {
            // Dropping old links stops a previous URL range from applying to the new text.
            lblError.Links.Clear();
            lblError.Visible = false;
        }

        void IInstanceAndWorkspaceView.ShowError(string error)
        {
            ResetErrorState();
            lblError.Text = error;
            lblError.Visible = true;
        }

        void IInstanceAndWorkspaceView.ShowErrorWithLink(string prefix, string linkText, string url)
        {
            ResetErrorState();
            lblError.Text = prefix + linkText;
            // The link covers only linkText: for prefix "See " and linkText "docs" it spans
            // characters 4 to 7, and url becomes the LinkData opened on click.
            lblError.Links.Add(prefix.Length, linkText.Length, url);
            lblError.Visible = true;
        }

        void IInstanceAndWorkspaceView.HideError()
        {
            // Links are kept until the next ShowError or ShowErrorWithLink resets them.
            lblError.Visible = false;
        }
    }
}
