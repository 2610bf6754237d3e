namespace BranoTro.Evo.ConnectorGUI
{
    /// <summary>
    /// Carries information about an import dataObject
    /// </summary>
    public record ImportData(string DataLocation, string Name, string Schema, string Version, DateTime LastPublished, string Id);
}
