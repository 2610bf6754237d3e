/*
 * Publishing view contract. The view raises events for cancel, search text, path editing and
 * publishing. The code using it pushes publish candidates, edited paths, instance and workspace
 * labels, the publishing project and the busy state back into it. EditSelectedPathClicked reports
 * a row index, and SetPath writes a path back by row index.
 */
namespace BranoTro.Evo.ConnectorGUI
{
    public interface IPublishView: IFormWithExternalParent
    {
        event EventHandler? CancelSelectionClicked;

        event EventHandler<int>? EditSelectedPathClicked;

        event EventHandler<string>? SearchBarTextChanged;

        event EventHandler<List<PublishedItem>>? PublishItemsClicked;

        event EventHandler<List<PublishedItem>>? PublishCandidatesChanged;

        event EventHandler? Shown;

        void SetLastPublishedColumn(Type type, string format);

        void SetInstanceAndWorkspace(string instance, string workspace);

        void SetPath(int rowIndex, string path);

        void SetPublishCandidates(List<PublishedItem> candidates);

        void ToggleQueryInProgress(bool queryOn);

        event EventHandler? CancelPathUpdateClicked;
        event EventHandler<string>? UpdatePathClicked;

        void OpenEditPath();

        void CloseEditPath();

        void SetPublishingProject(string publishingProject);
        
    }
}
