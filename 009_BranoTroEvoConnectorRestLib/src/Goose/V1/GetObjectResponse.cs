using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Links returned with a single object: part download URLs plus the base document path.
    /// </summary>
    public class ObjectResponseLinks
    {
        [SetsRequiredMembers]
        public ObjectResponseLinks(DataDownloadUrl[] data, string download)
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
    /// Version entries carry only the base document link, with no per-part data URLs.
    /// </summary>
    public class ObjectVersionResponseLinks
    {
        [SetsRequiredMembers]
        public ObjectVersionResponseLinks(string download)
        {
            Download = download;
        }

        /// <summary>
        /// Path to download object's version base document. The base document has the extension `.json` and contains
        /// schema information for the geoscience object.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("download")]
        public required string Download;
    }

    /// <summary>
    /// Geoscience Object Version Details
    /// </summary>
    public class GeoscienceObjectVersion
    {
        /// <summary>
        /// Fills every required member directly; used when building a version entry in code rather
        /// than from JSON.
        /// </summary>
        [SetsRequiredMembers]
        public GeoscienceObjectVersion(string versionId, string createdAt, Author createdBy, ObjectVersionResponseLinks links, string etag)
        {
            VersionId = versionId;
            CreatedAt = createdAt;
            CreatedBy = createdBy;
            Links = links;
            Etag = etag;
        }

        /// <summary>
        /// Unique id of object version
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("version_id")]
        public required string VersionId;

        /// <summary>
        /// Timestamp at which the version was created
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("created_at")]
        public required string CreatedAt;

        /// <summary>
        /// The author shape is shared with the object response and the listing.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("created_by")]
        public required Author CreatedBy;

        [JsonInclude]
        [JsonPropertyName("links")]
        public required ObjectVersionResponseLinks Links;

        /// <summary>
        /// Unique hash that can be used for ETag specific checks
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("etag")]
        public required string Etag;
    }

    /// <summary>
    /// Geoscience Objects
    /// </summary>
    public class GetObjectResponse
    {
        /// <summary>
        /// Extension is not a parameter, so an instance built here has no "object" entry and
        /// reading Object will throw.
        /// </summary>
        [SetsRequiredMembers]
        public GetObjectResponse(ObjectResponseLinks links, string createdAt, Author user, string etag, string objectId, string objectPath, string versionId, GeoscienceObjectVersion[] versions)
        {
            Links = links;
            CreatedAt = createdAt;
            User = user;
            Etag = etag;
            ObjectId = objectId;
            ObjectPath = objectPath;
            VersionId = versionId;
            Versions = versions;
        }

        /// <summary>
        /// Geoscience Object specific contents
        /// </summary>
        public JsonElement Object => Extension["object"];

        /// <summary>
        /// GetProperty throws if "schema" is missing, and ToString returns the raw text for
        /// non-string values.
        /// </summary>
        public string ObjectSchema => Object.GetProperty("schema").ToString();

        /// <summary>
        /// Same rule as ObjectSchema: a missing "uuid" throws rather than returning null.
        /// </summary>
        public string ObjectUuid => Object.GetProperty("uuid").ToString();

        /// <summary>
        /// The object's raw JSON, upgraded to T's schema with the blobs it references, then
        /// deserialized as T.
        /// </summary>
        public T AsObject<T>(BinaryBlobs binaryBlobs) where T : Interfaces.ISchema
        {
            return Utilities.Deserialize<T>(UpgradeManager.Upgrade(Object.GetRawText(), T.SchemaID, binaryBlobs))!;
        }

        /// <summary>
        /// Any additional information that can be included for a given object
        /// </summary>
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, JsonElement> Extension = new();

        [JsonInclude]
        [JsonPropertyName("links")]
        public required ObjectResponseLinks Links;

        /// <summary>
        /// Core attribute, created on timestamp
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("created_at")]
        public required string CreatedAt;

        /// <summary>
        /// The JSON name is "created_by" even though the field is called User.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("created_by")]
        public required Author User;

        [JsonInclude]
        [JsonPropertyName("etag")]
        public required string Etag;

        [JsonInclude]
        [JsonPropertyName("object_id")]
        public required string ObjectId;

        [JsonInclude]
        [JsonPropertyName("object_path")]
        public required string ObjectPath;

        [JsonInclude]
        [JsonPropertyName("version_id")]
        public required string VersionId;

        /// <summary>
        /// Versions is a separate list; VersionId above names the version this reply describes.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("versions")]
        public required GeoscienceObjectVersion[] Versions;

    }
}
