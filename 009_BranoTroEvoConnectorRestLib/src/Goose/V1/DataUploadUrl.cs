using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Object containing the upload url
    /// </summary>
    public class DataUploadUrl
    {
        /// <summary>
        /// Exists is nullable and required, so a reply must carry "exists" but its value may be
        /// null.
        /// </summary>
        [SetsRequiredMembers]
        public DataUploadUrl(bool? exists, string id, string name, string uploadUrl)
        {
            Exists = exists;
            Id = id;
            Name = name;
            UploadUrl = uploadUrl;
        }

        /// <summary>
        /// Null and false are different states here; code reading this must handle all three.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("exists")]
        public required bool? Exists;

        /// <summary>
        /// File UUID
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("id")]
        public required string Id;

        /// <summary>
        /// Flatten relative file path in chunk SAS/part. It can be any arbitrary name that is used to identify the parts
        /// uploaded for an object.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        /// <summary>
        /// SAS URL to upload the file via a PUT method
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("upload_url")]
        public required string UploadUrl;

    }
}
