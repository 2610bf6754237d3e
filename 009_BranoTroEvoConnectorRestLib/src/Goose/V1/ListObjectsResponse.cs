using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Listing entries link only to the base document, not to data parts.
    /// </summary>
    public class ListedObjectLinks
    {
        [SetsRequiredMembers]
        public ListedObjectLinks(string download)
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
    /// Both links are required strings; whether the service sends null at the first or last page is
    /// not handled here.
    /// </summary>
    public class ListObjectsResponseLinks
    {
        [SetsRequiredMembers]
        public ListObjectsResponseLinks(string next, string prev)
        {
            Next = next;
            Prev = prev;
        }

        /// <summary>
        /// Links to browse the next page in the response.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("next")]
        public required string Next;

        /// <summary>
        /// Links to browse the previous page in the response.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("prev")]
        public required string Prev;
    }

    /// <summary>
    /// One entry of a listing. The name Object clashes with System.Object inside this namespace, so
    /// object in lowercase or a full name is needed there to mean the base type.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// The order of parameters differs from the JSON order; match by name when calling.
        /// </summary>
        [SetsRequiredMembers]
        public Object(string name, string createdAt, Author createdBy, string modifiedAt, Author modifiedBy, string etag, ListedObjectLinks links, string objectId, string schema, string versionId, string path)
        {
            Name = name;
            CreatedAt = createdAt;
            CreatedBy = createdBy;
            ModifiedAt = modifiedAt;
            ModifiedBy = modifiedBy;
            Etag = etag;
            Links = links;
            ObjectId = objectId;
            Schema = schema;
            VersionId = versionId;
            Path = path;
        }

        [JsonInclude]
        [JsonPropertyName("name")]
        public required string Name;

        /// <summary>
        /// Object's created timestamp
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("created_at")]
        public required string CreatedAt;

        [JsonInclude]
        [JsonPropertyName("created_by")]
        public required Author CreatedBy;

        /// <summary>
        /// Object's modified timestamp
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("modified_at")]
        public required string ModifiedAt;

        [JsonInclude]
        [JsonPropertyName("modified_by")]
        public required Author ModifiedBy;

        /// <summary>
        /// Unique hash that can be used for ETag specific checks
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("etag")]
        public required string Etag;

        [JsonInclude]
        [JsonPropertyName("links")]
        public required ListedObjectLinks Links;

        [JsonInclude]
        [JsonPropertyName("object_id")]
        public required string ObjectId;

        /// <summary>
        /// Schema id with name and version
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("schema")]
        public required string Schema;

        [JsonInclude]
        [JsonPropertyName("version_id")]
        public required string VersionId;

        [JsonInclude]
        [JsonPropertyName("path")]
        public required string Path;

    }

    /// <summary>
    /// The list objects response provides a list of the objects matching the original request with the select filters.
    /// </summary>
    public class ListObjectsResponse
    {
        /// <summary>
        /// Objects may be empty when no object matches the filters; Links still has to be present.
        /// </summary>
        [SetsRequiredMembers]
        public ListObjectsResponse(ListObjectsResponseLinks links, Object[] objects)
        {
            Links = links;
            Objects = objects;
        }

        [JsonInclude]
        [JsonPropertyName("links")]
        public required ListObjectsResponseLinks Links;

        /// <summary>
        /// List of objects contained in this request
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("objects")]
        public required Object[] Objects;
    }
}
