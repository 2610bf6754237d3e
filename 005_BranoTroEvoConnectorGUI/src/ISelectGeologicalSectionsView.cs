/*
 * Section-picker contract: the caller supplies a folder tree, and the view reports a cancel or the
 * confirmed section indices.
 */
using BranoTro.Evo.ConnectorRestLib.UiModel;

namespace BranoTro.Evo.ConnectorGUI
{
    public interface ISelectGeologicalSectionsView: IFormWithExternalParent
    {
        void SetFolderItems(List<FolderItem> folderItem);

        event EventHandler? CancelClicked;

        event EventHandler<int[]>? SelectionConfirmed;
    }
}
