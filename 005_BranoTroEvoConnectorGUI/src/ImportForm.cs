namespace BranoTro.Evo.ConnectorGUI
{
    /// <summary>
    /// Import dialog: a page listing the importable objects and, in the same form, a page listing
    /// the versions of the chosen object. The adapter switches pages through ShowVersionSelect and
    /// CloseVersionSelect while it keeps running, so the version page is a panel swap, not a modal
    /// dialog.
    /// </summary>
    public partial class ImportForm : FormWithExternalParent, IImportView
    {
        public ImportForm(nint parentWinHandle) : base(parentWinHandle)
        {
            InitializeComponent();
        }

        event EventHandler? IImportView.Shown
        {
            add => Shown += value;
            remove => Shown -= value;
        }

        event EventHandler? IImportView.CancelImportClicked
        {
            add => btnCancel.Click += value;
            remove => btnCancel.Click -= value;
        }

        event EventHandler? IImportView.VersionSelectionClicked
        {
            add => btnSelectVersion.Click += value;
            remove => btnSelectVersion.Click -= value;
        }

        event EventHandler<string>? IImportView.SearchBarTextChanged
        {
            // The wrapper lambda can't be found again, so remove does nothing.
            add => txtSearchBox.TextChanged += (sender, _) => value?.Invoke(sender, txtSearchBox.Text);
            remove { }
        }

        event EventHandler? IImportView.ImportSelectedVersionClicked
        {
            add => btnImport.Click += value;
            remove => btnImport.Click -= value;
        }

        event EventHandler? IImportView.BackToObjectSelectionClicked
        {
            add => btnBack.Click += value;
            remove => btnBack.Click -= value;
        }

        bool IImportView.IsItemSelected() => dgvImportables.SelectedRows.Count > 0;

        /// <summary>
        /// Each row carries the item it shows in its Tag.
        /// </summary>
        ImportData IImportView.GetSelectedItem() => (ImportData)dgvImportables.SelectedRows[0].Tag;

        void IImportView.SetImportableItems(List<ImportData> importables)
        {
            dgvImportables.Rows.Clear();
            foreach (ImportData item in importables)
            {
                int index = dgvImportables.Rows.Add(item.Name, item.Schema, item.LastPublished, item.DataLocation);
                dgvImportables.Rows[index].Tag = item;
            }
        }

        void IImportView.SetVersionColumn(Type type, string format)
        {
            dgvColVersion.ValueType = type;
            dgvColVersion.DefaultCellStyle.Format = format;
        }

        /// <summary>
        /// Both date columns, an object's last publication and a version's publish date, share the format.
        /// </summary>
        void IImportView.SetLastPublishedColumn(Type type, string format)
        {
            foreach (DataGridViewColumn column in new DataGridViewColumn[] { dgvColLastPublished, dgvColPublishDate })
            {
                column.ValueType = type;
                column.DefaultCellStyle.Format = format;
            }
        }

        void IImportView.ShowVersionSelect() => ShowVersionPage(true);

        void IImportView.CloseVersionSelect() => ShowVersionPage(false);

        private void ShowVersionPage(bool show)
        {
            pnlVersions.Visible = show;
            btnBack.Visible = show;
            btnImport.Visible = show;
            pnlObjects.Visible = !show;
            btnSelectVersion.Visible = !show;
        }

        void IImportView.EnableBackButton(bool enable) => btnBack.Enabled = enable;

        bool IImportView.IsVersionSelected() => dgvVersions.SelectedRows.Count > 0;

        /// <summary>
        /// The version id of the selected row, which is what an import asks the service for.
        /// </summary>
        string IImportView.GetSelectedVersion() => ((VersionData)dgvVersions.SelectedRows[0].Tag).VersionId;

        void IImportView.FillVersionTable(List<VersionData> versionData)
        {
            dgvVersions.Rows.Clear();
            foreach (VersionData version in versionData)
            {
                int index = dgvVersions.Rows.Add(version.Version, version.PublishDate, version.Author);
                dgvVersions.Rows[index].Tag = version;
            }
        }

        void IImportView.ClearVersionTable() => dgvVersions.Rows.Clear();

        void IImportView.ToggleQueryInProgress(bool queryOn) => pbQuery.Visible = queryOn;
    }
}
