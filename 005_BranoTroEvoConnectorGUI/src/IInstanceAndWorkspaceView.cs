namespace BranoTro.Evo.ConnectorGUI
{
    /// <summary>
    /// Represents a view for selecting an instance and a workspace.
    /// </summary>
    public interface IInstanceAndWorkspaceView: IFormWithExternalParent
    {
        event EventHandler? CancelClicked;

        event EventHandler? OKClicked;

        /// <summary>
        /// The int argument is taken as the index chosen in the instance list most recently passed
        /// to SetInstances.
        /// </summary>
        event EventHandler<int>? InstanceSelected;

        /// <summary>
        /// The int argument is taken as the index chosen in the workspace list most recently passed
        /// to SetWorkspaces.
        /// </summary>
        event EventHandler<int>? WorkspaceSelected;


        /// <summary>
        /// Enables or disables the OK button.
        /// </summary>
        /// <param name="enable"></param>
        void EnableOKButton(bool enable);

        /// <summary>
        /// Enables or disables the instance label.
        /// </summary>
        /// <param name="enable"></param>
        void EnableInstanceLabel(bool enable);

        /// <summary>
        /// Enables or disables the instance dropdown.
        /// </summary>
        /// <param name="enable"></param>
        void EnableInstanceComboBox(bool enable);

        /// <summary>
        /// Enables or disables the workspace dropdown.
        /// </summary>
        /// <param name="enable"></param>
        void EnableWorkspaceComboBox(bool enable);

        /// <summary>
        /// Selects an instance in the combobox.
        /// </summary>
        /// <param name="instance"></param>
        void SelectInstance(string instance);

        /// <summary>
        /// Selects a workspace in the combobox.
        /// </summary>
        /// <param name="workspace"></param>
        void SelectWorkspace(string workspace);

        /// <summary>
        /// Lets a new workspace list be shown with none picked, for example after the instance
        /// changes.
        /// </summary>
        void ClearWorkspaceSelection();

        void SetInstances(List<string> instances);

        /// <summary>
        /// Replaces the workspaces on offer; a selection made from an earlier list may no longer
        /// match.
        /// </summary>
        void SetWorkspaces(List<string> workspaces);

        void ToggleQueryInProgress(bool queryOn);

        void ShowError(string error);

        /// <summary>
        /// The link text and url are shown next to the prefix so the user can open the url from the
        /// error.
        /// </summary>
        void ShowErrorWithLink(string prefix, string linkText, string url);

        void HideError();
    }
}
