namespace BranoTro.Evo.ConnectorRestLib.UiModel;

/// <summary>
/// Abstract base record for any item that can appear inside an Evo folder.
/// </summary>
public abstract record FolderItem { }

/// <summary>
/// Represents a folder node, which may contain any <see cref="FolderItem"/> children.
/// </summary>
public record Folder(string Name, List<FolderItem> Items) : FolderItem
{}
