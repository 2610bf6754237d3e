/*
 * Holds one published version's number, identifier, publish date and author as an init-only
 * positional record.
 */
namespace BranoTro.Evo.ConnectorGUI
{
    public record VersionData(int Version, string VersionId, DateTime PublishDate, string Author);
}
