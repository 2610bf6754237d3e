/*
 * Immutable record describing one published item; every field may be null.
 */
namespace BranoTro.Evo.ConnectorGUI
{
    public record PublishedItem(string? Name, string? Author, DateTime? LastPublished, string? Path);
}
