namespace BranoTro.Evo.ConnectorGUI
{
    partial class PublishEditPathForm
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
            txtNewFolderName = new TextBox();
            btnCancel = new Button();
            btnOK = new Button();
            lbDefaultPath = new Label();
            pnlBottom = new Panel();
            pnlTop = new Panel();
            pnlBottom.SuspendLayout();
            pnlTop.SuspendLayout();
            SuspendLayout();
            // 
            // txtNewFolderName
            // 
            txtNewFolderName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtNewFolderName.Location = new Point(12, 41);
            txtNewFolderName.Margin = new Padding(3, 2, 3, 2);
            txtNewFolderName.Name = "txtNewFolderName";
            txtNewFolderName.PlaceholderText = "New folder name";
            txtNewFolderName.Size = new Size(314, 23);
            txtNewFolderName.TabIndex = 1;
            txtNewFolderName.PreviewKeyDown += txtNewFolderName_PreviewKeyDown;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(226, 6);
            btnCancel.Margin = new Padding(3, 2, 3, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(120, 6);
            btnOK.Margin = new Padding(3, 2, 3, 2);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(100, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // lbDefaultPath
            // 
            lbDefaultPath.AutoSize = true;
            lbDefaultPath.Location = new Point(12, 12);
            lbDefaultPath.Name = "lbDefaultPath";
            lbDefaultPath.Size = new Size(53, 15);
            lbDefaultPath.TabIndex = 3;
            lbDefaultPath.Text = "Designs\\";
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(btnCancel);
            pnlBottom.Controls.Add(btnOK);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Location = new Point(0, 86);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(338, 35);
            pnlBottom.TabIndex = 4;
            // 
            // pnlTop
            // 
            pnlTop.Controls.Add(lbDefaultPath);
            pnlTop.Controls.Add(txtNewFolderName);
            pnlTop.Dock = DockStyle.Fill;
            pnlTop.Location = new Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new Size(338, 86);
            pnlTop.TabIndex = 5;
            // 
            // PublishEditPathForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(338, 121);
            Controls.Add(pnlTop);
            Controls.Add(pnlBottom);
            Margin = new Padding(3, 2, 3, 2);
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(264, 160);
            Name = "PublishEditPathForm";
            ShowIcon = false;
            Text = "Edit Path";
            Shown += PublishEditPathForm_Shown;
            pnlBottom.ResumeLayout(false);
            pnlTop.ResumeLayout(false);
            pnlTop.PerformLayout();
            ResumeLayout(false);
        }

        private TextBox txtNewFolderName;
        private Button btnCancel;
        private Button btnOK;
        private Label lbDefaultPath;
        private Panel pnlBottom;
        private Panel pnlTop;
    }
}
