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

        private static DataGridView NewGrid(string name, params DataGridViewColumn[] columns)
        {
            var grid = new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                BackgroundColor = SystemColors.Window,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                Dock = DockStyle.Fill,
                MultiSelect = false,
                Name = name,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            };
            grid.Columns.AddRange(columns);
            return grid;
        }

        private static DataGridViewTextBoxColumn NewColumn(string name, string header, int width)
        {
            var column = new DataGridViewTextBoxColumn { Name = name, HeaderText = header, MinimumWidth = 50, SortMode = DataGridViewColumnSortMode.NotSortable };
            if (width > 0) { column.Width = width; } else { column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; }
            return column;
        }

        private static Button NewButton(string name, string text, int x)
        {
            return new Button
            {
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Location = new Point(x, 6),
                Name = name,
                Size = new Size(100, 23),
                Text = text,
                UseVisualStyleBackColor = true,
            };
        }

        private void InitializeComponent()
        {
            dgvColObject = NewColumn("dgvColObject", "Object", 180);
            dgvColSchema = NewColumn("dgvColSchema", "Schema", 150);
            dgvColLastPublished = NewColumn("dgvColLastPublished", "Last Published", 130);
            dgvColDataLocation = NewColumn("dgvColDataLocation", "Data Location", 0);
            dgvColVersion = NewColumn("dgvColVersion", "Version", 80);
            dgvColPublishDate = NewColumn("dgvColPublishDate", "Published", 150);
            dgvColAuthor = NewColumn("dgvColAuthor", "Author", 0);
            dgvImportables = NewGrid("dgvImportables", dgvColObject, dgvColSchema, dgvColLastPublished, dgvColDataLocation);
            dgvVersions = NewGrid("dgvVersions", dgvColVersion, dgvColPublishDate, dgvColAuthor);
            txtSearchBox = new TextBox();
            lblSearch = new Label();
            pnlSearch = new Panel();
            pnlObjects = new Panel();
            pnlVersions = new Panel();
            pnlBottom = new Panel();
            pbQuery = new ProgressBar();
            btnBack = NewButton("btnBack", "< Back", 370);
            btnImport = NewButton("btnImport", "Import", 476);
            btnSelectVersion = NewButton("btnSelectVersion", "Select Version", 476);
            btnCancel = NewButton("btnCancel", "Cancel", 582);
            SuspendLayout();
            // 
            // lblSearch, txtSearchBox
            // 
            lblSearch.AutoSize = true;
            lblSearch.Location = new Point(0, 9);
            lblSearch.Name = "lblSearch";
            lblSearch.Text = "Search:";
            txtSearchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSearchBox.Location = new Point(60, 6);
            txtSearchBox.Name = "txtSearchBox";
            txtSearchBox.Size = new Size(610, 23);
            txtSearchBox.TabIndex = 0;
            pnlSearch.Dock = DockStyle.Top;
            pnlSearch.Name = "pnlSearch";
            pnlSearch.Size = new Size(670, 35);
            pnlSearch.Controls.Add(txtSearchBox);
            pnlSearch.Controls.Add(lblSearch);
            // 
            // pnlObjects: the object page
            // 
            pnlObjects.Controls.Add(dgvImportables);
            pnlObjects.Controls.Add(pnlSearch);
            pnlObjects.Dock = DockStyle.Fill;
            pnlObjects.Name = "pnlObjects";
            pnlObjects.Padding = new Padding(12, 0, 12, 0);
            // 
            // pnlVersions: the version page, hidden until ShowVersionSelect
            // 
            pnlVersions.Controls.Add(dgvVersions);
            pnlVersions.Dock = DockStyle.Fill;
            pnlVersions.Name = "pnlVersions";
            pnlVersions.Padding = new Padding(12, 12, 12, 0);
            pnlVersions.Visible = false;
            btnBack.Visible = false;
            btnImport.Visible = false;
            // 
            // pbQuery: shown while the importable objects load
            // 
            pbQuery.Location = new Point(12, 9);
            pbQuery.Name = "pbQuery";
            pbQuery.Size = new Size(145, 17);
            pbQuery.Style = ProgressBarStyle.Marquee;
            // 
            // pnlBottom
            // 
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(694, 35);
            pnlBottom.Controls.Add(pbQuery);
            pnlBottom.Controls.Add(btnBack);
            pnlBottom.Controls.Add(btnImport);
            pnlBottom.Controls.Add(btnSelectVersion);
            pnlBottom.Controls.Add(btnCancel);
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
