/*
 * Exposes the folder items offered when selecting geological sections.
 */
using System.Collections.Generic;

namespace BranoTro.Evo.ConnectorRestLib.UiModel
{
    public interface ISelectGeologicalSectionsModel
    {
        List<FolderItem> GetFolderItems();
    }
}
