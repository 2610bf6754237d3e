using System;
using System.Windows.Forms;

namespace BranoTro.Evo.ConnectorGUI
{
    public partial class PublishEditPathForm : Form
    {
        public PublishEditPathForm()
        {
#if NETFRAMEWORK
            NetFrameworkCompat.UseDesignFont(this);
#endif
            InitializeComponent();
        }

        /// <summary>
        /// Enter in the text box acts as OK.
        /// </summary>
        private void txtNewFolderName_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnOK.PerformClick();
            }
        }

        public event EventHandler<string?> BtnOK_Click
        {
            add
            {
                EventHandler BtnOKClick = new((sender, e) =>
                {
                    // Outer whitespace and any leading or trailing slashes are removed, e.g. "
                    // /a/b/ " becomes "a/b".
                    string? path = txtNewFolderName.Text.Trim().Trim(['\\', '/']);
                    // Separators are normalised to backslashes, giving "a\b".
                    path = path?.Replace('/', '\\');
                    value.Invoke(sender, path);

                });
                btnOK.Click += BtnOKClick;
            }
            remove { }
        }

        public event EventHandler BtnCancel_Click
        {
            add
            {
                btnCancel.Click += value;

                // Closing the window by any means, not only the Cancel button, notifies cancel
                // subscribers, so they may run twice when Cancel also closes the form.
                FormClosedEventHandler FrmClosed = new((sender, e) =>
                {
                    value.Invoke(sender, e);

                });
                FormClosed += FrmClosed;


            }
            remove { }
        }

        private void PublishEditPathForm_Shown(object sender, EventArgs e)
        {
            txtNewFolderName.Focus();
            txtNewFolderName.SelectAll();
        }
    }
}
