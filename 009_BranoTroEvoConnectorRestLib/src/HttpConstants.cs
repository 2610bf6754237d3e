namespace BranoTro.Evo.ConnectorRestLib
{
    /// <summary>
    /// Shared HTTP constant values.
    /// </summary>
    internal static class HttpConstants
    {
        /// <summary>
        /// Compared exactly with the media type, so parameters such as charset in the header do not
        /// affect the match.
        /// </summary>
        public const string ContentTypeJson = "application/json";
    }
}
