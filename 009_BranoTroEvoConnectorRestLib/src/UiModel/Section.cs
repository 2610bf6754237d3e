using System;

namespace BranoTro.Evo.ConnectorRestLib.UiModel;

/// <summary>
/// Class holding all information about a section item to be shown in UI.
/// </summary>
/// <note>
/// Inheriting from a FolderItem record makes the derived record share the Path
/// property already defined in the base class without the need to duplicate it.
/// </note>
/// <param name="Name"> Name of the Section folder.</param>
/// <param name="SectionIndex"> Index of section as indicated in the publishing .json file.</param>
/// <param name="Transformation"> Full list of transformations required for the section data.</param>
public record Section(string Name, int SectionIndex, SectionTransformation Transformation) : FolderItem
{
}
