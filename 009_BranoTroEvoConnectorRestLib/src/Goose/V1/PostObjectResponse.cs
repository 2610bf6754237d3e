using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Same shape as ObjectResponseLinks but a separate type, so the two can drift apart.
    /// </summary>
    public class PostResponseLinks
    {
        [SetsRequiredMembers]
        public PostResponseLinks(DataDownloadUrl[] data, string download)
        {
            Data = data;
            Download = download;
        }

        /// <summary>
        /// List of SAS URLs that can be used to download the object file parts.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("data")]
        public required DataDownloadUrl[] Data;

        /// <summary>
        /// Path to download object's version base document. The base document has the extension `.json` and contains
        /// schema information for the geoscience object.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("download")]
        public required string Download;
    }

    /// <summary>
    /// Geoscience Objects
    /// </summary>
    public class PostObjectResponse
    {
        /// <summary>
        /// Extension is not a parameter and starts empty; extra reply members fill it only during
        /// deserialization.
        /// </summary>
        [SetsRequiredMembers]
        public PostObjectResponse(string createdAt, Author user, string etag, PostResponseLinks links, string objectId, string versionId, string objectPath)
        {
            CreatedAt = createdAt;
            User = user;
            Etag = etag;
            Links = links;
            ObjectId = objectId;
            VersionId = versionId;
            ObjectPath = objectPath;
        }

        /// <summary>
        /// Any additional information that can be included for a given object
        /// </summary>
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, JsonElement> Extension = new();

        /// <summary>
        /// Core attribute, created on timestamp
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("created_at")]
        public required string CreatedAt;

        /// <summary>
        /// Mapped from "created_by" despite the field name.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("created_by")]
        public required Author User;

        [JsonInclude]
        [JsonPropertyName("etag")]
        public required string Etag;

        [JsonInclude]
        [JsonPropertyName("links")]
        public required PostResponseLinks Links;

        [JsonInclude]
        [JsonPropertyName("object_id")]
        public required string ObjectId;

        [JsonInclude]
        [JsonPropertyName("version_id")]
        public required string VersionId;

        [JsonInclude]
        [JsonPropertyName("object_path")]
        public required string ObjectPath;
    }
}
