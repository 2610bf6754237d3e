namespace BranoTro.Evo.ConnectorGUI
{
    partial class ImportForm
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
            dgvImportables = new DataGridView();
            dgvColObject = new DataGridViewTextBoxColumn();
            dgvColSchema = new DataGridViewTextBoxColumn();
            dgvColLastPublished = new DataGridViewTextBoxColumn();
            dgvColDataLocation = new DataGridViewTextBoxColumn();
            dgvVersions = new DataGridView();
            dgvColVersion = new DataGridViewTextBoxColumn();
            dgvColPublishDate = new DataGridViewTextBoxColumn();
            dgvColAuthor = new DataGridViewTextBoxColumn();
            txtSearchBox = new TextBox();
            lblSearch = new Label();
            pnlSearch = new Panel();
            pnlObjects = new Panel();
            pnlVersions = new Panel();
            pnlBottom = new Panel();
            pbQuery = new ProgressBar();
            btnBack = new Button();
            btnImport = new Button();
            btnSelectVersion = new Button();
            btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvImportables).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvVersions).BeginInit();
            pnlSearch.SuspendLayout();
            pnlObjects.SuspendLayout();
            pnlVersions.SuspendLayout();
            pnlBottom.SuspendLayout();
            SuspendLayout();
            // 
            // dgvImportables
            // 
            dgvImportables.AllowUserToAddRows = false;
            dgvImportables.AllowUserToDeleteRows = false;
            dgvImportables.AllowUserToResizeRows = false;
            dgvImportables.BackgroundColor = SystemColors.Window;
            dgvImportables.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvImportables.Columns.AddRange(new DataGridViewColumn[] { dgvColObject, dgvColSchema, dgvColLastPublished, dgvColDataLocation });
            dgvImportables.Dock = DockStyle.Fill;
            dgvImportables.Location = new Point(12, 35);
            dgvImportables.MultiSelect = false;
            dgvImportables.Name = "dgvImportables";
            dgvImportables.ReadOnly = true;
            dgvImportables.RowHeadersVisible = false;
            dgvImportables.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvImportables.Size = new Size(670, 250);
            dgvImportables.TabIndex = 0;
            // 
            // dgvColObject
            // 
            dgvColObject.HeaderText = "Object";
            dgvColObject.MinimumWidth = 50;
            dgvColObject.Name = "dgvColObject";
            dgvColObject.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvColObject.Width = 180;
            // 
            // dgvColSchema
            // 
            dgvColSchema.HeaderText = "Schema";
            dgvColSchema.MinimumWidth = 50;
            dgvColSchema.Name = "dgvColSchema";
            dgvColSchema.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvColSchema.Width = 150;
            // 
            // dgvColLastPublished
            // 
            dgvColLastPublished.HeaderText = "Last Published";
            dgvColLastPublished.MinimumWidth = 50;
            dgvColLastPublished.Name = "dgvColLastPublished";
            dgvColLastPublished.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvColLastPublished.Width = 130;
            // 
            // dgvColDataLocation
            // 
            dgvColDataLocation.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvColDataLocation.HeaderText = "Data Location";
            dgvColDataLocation.MinimumWidth = 50;
            dgvColDataLocation.Name = "dgvColDataLocation";
            dgvColDataLocation.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvVersions
            // 
            dgvVersions.AllowUserToAddRows = false;
            dgvVersions.AllowUserToDeleteRows = false;
            dgvVersions.AllowUserToResizeRows = false;
            dgvVersions.BackgroundColor = SystemColors.Window;
            dgvVersions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvVersions.Columns.AddRange(new DataGridViewColumn[] { dgvColVersion, dgvColPublishDate, dgvColAuthor });
            dgvVersions.Dock = DockStyle.Fill;
            dgvVersions.Location = new Point(12, 12);
            dgvVersions.MultiSelect = false;
            dgvVersions.Name = "dgvVersions";
            dgvVersions.ReadOnly = true;
            dgvVersions.RowHeadersVisible = false;
            dgvVersions.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvVersions.Size = new Size(670, 273);
            dgvVersions.TabIndex = 0;
            // 
            // dgvColVersion
            // 
            dgvColVersion.HeaderText = "Version";
            dgvColVersion.MinimumWidth = 50;
            dgvColVersion.Name = "dgvColVersion";
            dgvColVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvColVersion.Width = 80;
            // 
            // dgvColPublishDate
            // 
            dgvColPublishDate.HeaderText = "Published";
            dgvColPublishDate.MinimumWidth = 50;
            dgvColPublishDate.Name = "dgvColPublishDate";
            dgvColPublishDate.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvColPublishDate.Width = 150;
            // 
            // dgvColAuthor
            // 
            dgvColAuthor.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvColAuthor.HeaderText = "Author";
            dgvColAuthor.MinimumWidth = 50;
            dgvColAuthor.Name = "dgvColAuthor";
            dgvColAuthor.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // txtSearchBox
            // 
            txtSearchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSearchBox.Location = new Point(60, 6);
            txtSearchBox.Name = "txtSearchBox";
            txtSearchBox.Size = new Size(610, 23);
            txtSearchBox.TabIndex = 0;
            // 
            // lblSearch
            // 
            lblSearch.AutoSize = true;
            lblSearch.Location = new Point(0, 9);
            lblSearch.Name = "lblSearch";
            lblSearch.Size = new Size(45, 15);
            lblSearch.TabIndex = 1;
            lblSearch.Text = "Search:";
            // 
            // pnlSearch
            // 
            pnlSearch.Controls.Add(txtSearchBox);
            pnlSearch.Controls.Add(lblSearch);
            pnlSearch.Dock = DockStyle.Top;
            pnlSearch.Location = new Point(12, 0);
            pnlSearch.Name = "pnlSearch";
            pnlSearch.Size = new Size(670, 35);
            pnlSearch.TabIndex = 1;
            // 
            // pnlObjects
            // 
            pnlObjects.Controls.Add(dgvImportables);
            pnlObjects.Controls.Add(pnlSearch);
            pnlObjects.Dock = DockStyle.Fill;
            pnlObjects.Location = new Point(0, 0);
            pnlObjects.Name = "pnlObjects";
            pnlObjects.Padding = new Padding(12, 0, 12, 0);
            pnlObjects.Size = new Size(694, 285);
            pnlObjects.TabIndex = 0;
            // 
            // pnlVersions
            // 
            pnlVersions.Controls.Add(dgvVersions);
            pnlVersions.Dock = DockStyle.Fill;
            pnlVersions.Location = new Point(0, 0);
            pnlVersions.Name = "pnlVersions";
            pnlVersions.Padding = new Padding(12, 12, 12, 0);
            pnlVersions.Size = new Size(694, 285);
            pnlVersions.TabIndex = 1;
            pnlVersions.Visible = false;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(pbQuery);
            pnlBottom.Controls.Add(btnBack);
            pnlBottom.Controls.Add(btnImport);
            pnlBottom.Controls.Add(btnSelectVersion);
            pnlBottom.Controls.Add(btnCancel);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Location = new Point(0, 285);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(694, 35);
            pnlBottom.TabIndex = 2;
            // 
            // pbQuery
            // 
            pbQuery.Location = new Point(12, 9);
            pbQuery.Name = "pbQuery";
            pbQuery.Size = new Size(145, 17);
            pbQuery.Style = ProgressBarStyle.Marquee;
            pbQuery.TabIndex = 0;
            // 
            // btnBack
            // 
            btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnBack.Location = new Point(370, 6);
            btnBack.Name = "btnBack";
            btnBack.Size = new Size(100, 23);
            btnBack.TabIndex = 1;
            btnBack.Text = "< Back";
            btnBack.UseVisualStyleBackColor = true;
            btnBack.Visible = false;
            // 
            // btnImport
            // 
            btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnImport.Location = new Point(476, 6);
            btnImport.Name = "btnImport";
            btnImport.Size = new Size(100, 23);
            btnImport.TabIndex = 2;
            btnImport.Text = "Import";
            btnImport.UseVisualStyleBackColor = true;
            btnImport.Visible = false;
            // 
            // btnSelectVersion
            // 
            btnSelectVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSelectVersion.Location = new Point(476, 6);
            btnSelectVersion.Name = "btnSelectVersion";
            btnSelectVersion.Size = new Size(100, 23);
            btnSelectVersion.TabIndex = 3;
            btnSelectVersion.Text = "Select Version";
            btnSelectVersion.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(582, 6);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // ImportForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(694, 320);
            Controls.Add(pnlObjects);
            Controls.Add(pnlVersions);
            Controls.Add(pnlBottom);
            FormBorderStyle = FormBorderStyle.None;
            Name = "ImportForm";
            Text = "Import from Garsavia Evo";
            ((System.ComponentModel.ISupportInitialize)dgvImportables).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvVersions).EndInit();
            pnlSearch.ResumeLayout(false);
            pnlSearch.PerformLayout();
            pnlObjects.ResumeLayout(false);
            pnlVersions.ResumeLayout(false);
            pnlBottom.ResumeLayout(false);
            ResumeLayout(false);
        }

        private DataGridView dgvImportables;
        private DataGridView dgvVersions;
        private DataGridViewTextBoxColumn dgvColObject;
        private DataGridViewTextBoxColumn dgvColSchema;
        private DataGridViewTextBoxColumn dgvColLastPublished;
        private DataGridViewTextBoxColumn dgvColDataLocation;
        private DataGridViewTextBoxColumn dgvColVersion;
        private DataGridViewTextBoxColumn dgvColPublishDate;
        private DataGridViewTextBoxColumn dgvColAuthor;
        private TextBox txtSearchBox;
        private Label lblSearch;
        private Panel pnlSearch;
        private Panel pnlObjects;
        private Panel pnlVersions;
        private Panel pnlBottom;
        private ProgressBar pbQuery;
        private Button btnBack;
        private Button btnImport;
        private Button btnSelectVersion;
        private Button btnCancel;
    }
}
