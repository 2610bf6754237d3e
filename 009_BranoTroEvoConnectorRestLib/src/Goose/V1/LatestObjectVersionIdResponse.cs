/*
 * Carries the object_id and version_id pair for the latest version of an object; both are required
 * in the JSON.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Latest object version id
    /// </summary>
    public class LatestObjectVersionIdResponse
    {
        /// <summary>
        /// Fills both required fields, so callers need no object initializer.
        /// </summary>
        [SetsRequiredMembers]
        public LatestObjectVersionIdResponse(string objectId, string versionId)
        {
            ObjectId = objectId;
            VersionId = versionId;
        }

        [JsonInclude]
        [JsonPropertyName("object_id")]
        public required string ObjectId;

        [JsonInclude]
        [JsonPropertyName("version_id")]
        public required string VersionId;
    }
}
