namespace BranoTro.Evo.ConnectorGUI
{
    public interface IImportView: IFormWithExternalParent
    {
        /// <summary>
        /// The view's events and query methods are what its user builds on; the view exposes
        /// choices and state but holds no import logic.
        /// </summary>
        event EventHandler? Shown;

        event EventHandler? CancelImportClicked;

        event EventHandler? VersionSelectionClicked;

        event EventHandler<string>? SearchBarTextChanged;

        event EventHandler? ImportSelectedVersionClicked;

        event EventHandler? BackToObjectSelectionClicked;

        /// <summary>
        /// Returns true if any item is selected, false otherwise.
        /// </summary>
        /// <returns></returns>
        bool IsItemSelected();


        /// <summary>
        /// Get selected item. It is guaranteed that this method is called when one of the data rows is selected.
        /// </summary>
        /// <returns></returns>
        ImportData GetSelectedItem();

        void SetImportableItems(List<ImportData> importables);

        /// <summary>
        /// The type and format describe how the column's values are shown; the view decides how to
        /// apply them.
        /// </summary>
        void SetVersionColumn(Type type, string format);

        void SetLastPublishedColumn(Type type, string format);

        void ShowVersionSelect();

        void CloseVersionSelect();

        void EnableBackButton(bool enable);

        bool IsVersionSelected();

        string GetSelectedVersion();

        void FillVersionTable(List<VersionData> versionData);

        void ClearVersionTable();

        /// <summary>
        /// Called with true when a query starts and with false when it ends.
        /// </summary>
        void ToggleQueryInProgress(bool queryOn);
    }
}
