/*
 * Holds one item that can be published: a required name plus an optional author, last-published
 * text and path, all settable after construction.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel
{
    public class PublishCandidate
    {
        public string Name { get; set; }
        public string? Author { get; set; }
        public string? LastPublished { get; set; }

        public string? Path { get; set; }

        public PublishCandidate(string name, string? author, string? lastPublished, string? path)
        {
            Name = name;
            Author = author;
            LastPublished = lastPublished;
            Path = path;
        }
    }
}
