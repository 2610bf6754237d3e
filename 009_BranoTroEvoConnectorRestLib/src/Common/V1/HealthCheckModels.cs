using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace BranoTro.Evo.ConnectorRestLib.Common.V1
{
    /// <summary>
    /// Represents the health status of a network connector or service.
    /// Contains version and status information for monitoring and diagnostics.
    /// </summary>
    public class HealthCheck
    {
        /// <summary>
        /// Gets or sets the version information of the service or connector.
        /// Used for compatibility checks and diagnostics.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("version")]
        public string Version;
        
        /// <summary>
        /// Gets or sets the current health status of the service.
        /// Typically indicates "healthy", "unhealthy", or similar status values.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("status")]
        public string Status;

        /// <summary>
        /// Initializes a new instance of the HealthCheck class.
        /// </summary>
        /// <param name="version">Version string of the service or connector</param>
        /// <param name="status">Current health status</param>
        [SetsRequiredMembers]
        public HealthCheck(string version, string status)
        {
            Version = version;
            Status = status;
        }
    }

    [JsonSerializable(typeof(HealthCheck))]
    public partial class BasicHealthCheckSourceGenerationContext : JsonSerializerContext
    {
    }

    /// <summary>
    /// Sends a health check request and splits the body into the success type or the error type
    /// according to the HTTP status.
    /// </summary>
    public static class HealthCheckRequest
    {
        /// <summary>
        /// Sends an HTTP request to a health check endpoint and deserializes the response to a strongly-typed result.
        /// </summary>
        /// <typeparam name="THealthCheck">The type of the successful response object</typeparam>
        /// <typeparam name="TErrorResponse">The type of the error response object</typeparam>
        /// <param name="httpClient">The HTTP client instance to use for the request</param>
        /// <param name="request">The HTTP request message to send</param>
        /// <param name="healthCheckTypeInfo">Json TypeInfo instance describing the way to serialize and deserialize a THealthCheck</param>
        /// <param name="healthCheckErrorInfo">Json TypeInfo instance describing the way to serialize and deserialize a TErrorResponse</param>
        /// <returns>A tuple containing either the deserialized success response or error response, along with the HTTP status code</returns>
        public static async Task<(Result<THealthCheck, TErrorResponse> result, HttpStatusCode statusCode)> SendAsync<THealthCheck, TErrorResponse>(
            IEvoHttpClient httpClient, HttpRequestMessage request, JsonTypeInfo<THealthCheck> healthCheckTypeInfo, JsonTypeInfo<TErrorResponse> healthCheckErrorInfo)
        {
            using HttpResponseMessage response = await httpClient.SendAsync(request);
            // The body is parsed as JSON before the status is checked. On a failure status an empty
            // or non-JSON body is returned as an error result without a parsed error value.
            await using Stream stream = await response.Content.ReadAsStreamAsync();
            JsonDocument parsed;
            try
            {
                parsed = await JsonDocument.ParseAsync(stream);
            }
            catch (JsonException) when (!response.IsSuccessStatusCode)
            {
                return (new Result<THealthCheck, TErrorResponse>.Err(default!), response.StatusCode);
            }
            using var document = parsed;
            var root = document.RootElement;

            if (response.IsSuccessStatusCode)
            {
                var healthCheck = Utilities.Deserialize(root, healthCheckTypeInfo);
                return (new Result<THealthCheck, TErrorResponse>.Ok(healthCheck), response.StatusCode);
            }
            else
            {
                // Failure bodies are read with the caller's error type info, so that type must
                // match the JSON the service returns on failure.
                var error = Utilities.Deserialize(root, healthCheckErrorInfo);
                return (new Result<THealthCheck, TErrorResponse>.Err(error), response.StatusCode);
            }
        }
    }
}
