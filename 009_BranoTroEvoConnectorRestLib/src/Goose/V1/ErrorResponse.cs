using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    /// <summary>
    /// Standard error response
    /// </summary>
    public class ErrorResponse
    {
        /// <summary>
        /// Builds an error reply locally without deserializing; Extension starts empty.
        /// </summary>
        [SetsRequiredMembers]
        public ErrorResponse(int status, string title, string detail)
        {
            Status = status;
            Title = title;
            Detail = detail;
        }

        /// <summary>
        /// Any additional information that can be included for a given error
        /// </summary>
        [JsonInclude]
        [JsonExtensionData]
        public Dictionary<string, JsonElement> Extension = new();

        /// <summary>
        /// HTTP Status code.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("status")]
        public required int Status;

        /// <summary>
        /// Unique identifier for the error type.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("title")]
        public required string Title;

        /// <summary>
        /// Human readable description for this error.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("detail")]
        public required string Detail;
    }
}
