namespace BranoTro.Evo.ConnectorGUI
{
    partial class InstanceAndWorkspaceForm
    {
        private System.ComponentModel.IContainer? components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblInstance = new Label();
            cbInstance = new ComboBox();
            cbWorkspace = new ComboBox();
            lblWorkspace = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            pnlBottom = new Panel();
            pbQuery = new ProgressBar();
            pnlTop = new Panel();
            lblUserInstance = new Label();
            lblError = new LinkLabel();
            pnlBottom.SuspendLayout();
            pnlTop.SuspendLayout();
            SuspendLayout();
            // 
            // lblInstance
            // 
            lblInstance.AutoSize = true;
            lblInstance.Location = new Point(12, 13);
            lblInstance.Name = "lblInstance";
            lblInstance.Size = new Size(54, 15);
            lblInstance.TabIndex = 0;
            lblInstance.Text = "Instance:";
            // 
            // cbInstance
            // 
            cbInstance.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbInstance.DropDownStyle = ComboBoxStyle.DropDownList;
            cbInstance.Enabled = false;
            cbInstance.FormattingEnabled = true;
            cbInstance.Location = new Point(96, 10);
            cbInstance.Margin = new Padding(3, 2, 3, 2);
            cbInstance.Name = "cbInstance";
            cbInstance.Size = new Size(392, 23);
            cbInstance.TabIndex = 1;
            cbInstance.Visible = false;
            // 
            // cbWorkspace
            // 
            cbWorkspace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbWorkspace.DropDownStyle = ComboBoxStyle.DropDownList;
            cbWorkspace.Enabled = false;
            cbWorkspace.FormattingEnabled = true;
            cbWorkspace.Location = new Point(96, 38);
            cbWorkspace.Margin = new Padding(3, 2, 3, 2);
            cbWorkspace.Name = "cbWorkspace";
            cbWorkspace.Size = new Size(392, 23);
            cbWorkspace.TabIndex = 2;
            // 
            // lblWorkspace
            // 
            lblWorkspace.AutoSize = true;
            lblWorkspace.Location = new Point(12, 41);
            lblWorkspace.Name = "lblWorkspace";
            lblWorkspace.Size = new Size(68, 15);
            lblWorkspace.TabIndex = 2;
            lblWorkspace.Text = "Workspace:";
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(282, 6);
            btnOK.Margin = new Padding(3, 2, 3, 2);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(100, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(388, 6);
            btnCancel.Margin = new Padding(3, 2, 3, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(pbQuery);
            pnlBottom.Controls.Add(btnOK);
            pnlBottom.Controls.Add(btnCancel);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Location = new Point(0, 105);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(500, 35);
            pnlBottom.TabIndex = 5;
            // 
            // pbQuery
            // 
            pbQuery.Location = new Point(12, 9);
            pbQuery.Name = "pbQuery";
            pbQuery.Size = new Size(145, 17);
            pbQuery.Style = ProgressBarStyle.Marquee;
            pbQuery.TabIndex = 34;
            // 
            // pnlTop
            // 
            pnlTop.Controls.Add(lblUserInstance);
            pnlTop.Controls.Add(lblError);
            pnlTop.Controls.Add(lblInstance);
            pnlTop.Controls.Add(cbInstance);
            pnlTop.Controls.Add(cbWorkspace);
            pnlTop.Controls.Add(lblWorkspace);
            pnlTop.Dock = DockStyle.Fill;
            pnlTop.Location = new Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new Size(500, 105);
            pnlTop.TabIndex = 6;
            // 
            // lblUserInstance
            // 
            lblUserInstance.AutoSize = true;
            lblUserInstance.Location = new Point(96, 13);
            lblUserInstance.Name = "lblUserInstance";
            lblUserInstance.Size = new Size(61, 15);
            lblUserInstance.TabIndex = 4;
            lblUserInstance.Text = "                  ";
            // 
            // lblError
            // 
            lblError.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblError.ForeColor = Color.Red;
            lblError.LinkArea = new LinkArea(0, 0);
            lblError.Location = new Point(12, 69);
            lblError.Name = "lblError";
            lblError.Size = new Size(476, 35);
            lblError.TabIndex = 3;
            lblError.Text = "Error message placeholder";
            lblError.Visible = false;
            lblError.LinkClicked += LblError_LinkClicked;
            // 
            // InstanceAndWorkspaceForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(500, 140);
            Controls.Add(pnlTop);
            Controls.Add(pnlBottom);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(3, 2, 3, 2);
            MinimumSize = new Size(378, 125);
            Name = "InstanceAndWorkspaceForm";
            Text = "Garsavia Evo - Connected";
            pnlBottom.ResumeLayout(false);
            pnlTop.ResumeLayout(false);
            pnlTop.PerformLayout();
            ResumeLayout(false);
        }

        private Label lblInstance;
        private ComboBox cbInstance;
        private ComboBox cbWorkspace;
        private Label lblWorkspace;
        private Button btnOK;
        private Button btnCancel;
        private Panel pnlBottom;
        private Panel pnlTop;
        private ProgressBar pbQuery;
        private LinkLabel lblError;
        private Label lblUserInstance;
    }
}
