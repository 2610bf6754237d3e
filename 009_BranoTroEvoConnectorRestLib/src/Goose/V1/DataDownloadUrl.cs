/*
 * Holds one download link read from JSON, with its download_url, id and optional name, and picks a
 * key from name or id.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    public class DataDownloadUrl
    {
        [SetsRequiredMembers]
        public DataDownloadUrl(string url, string id, string name)
        {
            Url = url;
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Name is not required, so a missing name stays null and the id is returned instead.
        /// </summary>
        public string GetHash() => Name ?? Id;

        [JsonInclude]
        [JsonPropertyName("download_url")]
        public required string Url;

        [JsonInclude]
        [JsonPropertyName("id")]
        public required string Id;

        [JsonInclude]
        [JsonPropertyName("name")]
        public string Name;

    }
}
