/*
 * Turns a GeologicalSections message into a folder tree for section selection. GetFolderItems
 * walks a folder list, and each folder becomes either a Section leaf, when it carries an index
 * into the shared section list, or a Folder whose children are built recursively the same way. A
 * section gets a transformation only when its origin and rotation are both usable.
 */
using BranoTro.Evo.ConnectorRestLib.UiModel;
using BranoTro.EvoService.V1;

namespace BranoTro.Evo.Connector.UiModel;

public class SelectGeologicalSectionsModel : ISelectGeologicalSectionsModel
{
    readonly GeologicalSections _sections;

    public SelectGeologicalSectionsModel(GeologicalSections sections)
    {
        _sections = sections;
    }

    public List<FolderItem> GetFolderItems()
    {
        return GetFolderItems(_sections.Folders, _sections.Sections);
    }

    static List<FolderItem> GetFolderItems(GeologicalSectionsFolderList folderList, SectionList sectionList)
    {
        List<FolderItem> folderItems = [];
        foreach (var folder in folderList.List)
        {
            folderItems.Add(GetFolder(folder, sectionList));
        }
        return folderItems;
    }

    /// <summary>
    /// Returns null when origin or rotation is absent or origin does not hold exactly three values,
    /// e.g. origin [1, 2]; the section is then still created, just without a transformation.
    /// </summary>
    static SectionTransformation? GetSectionTransformation(BranoTro.EvoService.V1.Section protoSection)
    {
        if (protoSection.Origin is null || protoSection.Rotation is null)
        {
            return null;
        }
        if (protoSection.Origin.Count != 3)
        {
            return null;
        }
        return new SectionTransformation(
            new SectionOrigin(protoSection.Origin[0], protoSection.Origin[1], protoSection.Origin[2]),
            new SectionRotation(protoSection.Rotation.DipAzimuth, protoSection.Rotation.Dip, protoSection.Rotation.Pitch)
        );
    }

    static FolderItem GetFolder(GeologicalSectionsFolder folder, SectionList sectionList)
    {
        // A folder with a section index is a leaf: its own subfolders are never visited. The index
        // must lie within the section list.
        if (folder.HasSectionIndex)
        {
            int sectionIndex = (int)folder.SectionIndex;
            BranoTro.EvoService.V1.Section protoSection = sectionList.List[sectionIndex];
            SectionTransformation? sectionTransformation = GetSectionTransformation(protoSection);
            return new BranoTro.Evo.ConnectorRestLib.UiModel.Section(protoSection.Name, sectionIndex, sectionTransformation);
        }
        List<FolderItem> folders = [];
        folders.AddRange(GetFolderItems(folder.Folders, sectionList));
        return new Folder(folder.Name, folders);
    }
}
