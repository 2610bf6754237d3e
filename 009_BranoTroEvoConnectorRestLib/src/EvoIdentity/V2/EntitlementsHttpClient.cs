using System;
using System.Net;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using BranoTro.Evo.ConnectorRestLib.Common;
using System.Net.Http;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2
{
    /// <summary>
    /// Error response model for entitlement operations.
    /// </summary>
    public class EntitlementError : ServiceErrorException<EntitlementError> { }

    /// <summary>
    /// HTTP client for the Evo Entitlements V2 API endpoints.
    /// Handles instance discovery operations.
    /// </summary>
    public class EntitlementsHttpClient
    {
        private readonly ILogger<EntitlementsHttpClient> _logger;
        private readonly IEvoHttpClient _httpClient;
        private readonly EvoEnvironment _environment;

        /// <summary>
        /// Constructor for EntitlementsHttpClient.
        /// </summary>
        /// <param name="logger">Logger instance for this client</param>
        /// <param name="httpClient">HTTP client wrapper for making API calls</param>
        /// <param name="environment">Evo environment configuration</param>
        public EntitlementsHttpClient(ILogger<EntitlementsHttpClient> logger, IEvoHttpClient httpClient, EvoEnvironment environment)
        {
            _logger = logger;
            _httpClient = httpClient;
            _environment = environment;
            // Clearing first keeps the agent header from holding the environment's value twice
            // when the same wrapper is handed to more than one client.
            _httpClient.ClearUserAgent();
            _httpClient.AddUserAgent(_environment.UserAgent);
        }

        /// <summary>
        /// Discovers available Evo instances for a specific service.
        /// Retrieves instance metadata including available endpoints and authentication methods.
        /// </summary>
        /// <param name="tokenManager">OAuth token manager for authentication</param>
        /// <param name="service">Service identifier (e.g., "hub", "geoscience-object")</param>
        /// <returns>Result containing discovery information or error details</returns>
        public async Task<Result<Discovery, EntitlementError>> DiscoveryAsync(IOAuthTokenManager tokenManager, string service)
        {
            _logger.LogInformation("DiscoveryAsync Started");
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Get,
                RequestUri = new Uri(Endpoints.EvoIdpHost(Utilities.GetIdApiHost(_environment)), EntitlementsEndpoints.EvoInstanceDiscoveryRelativeUrl(service))
            };
            _logger.LogInformation($"DiscoveryAsync Request URL: {request.RequestUri}");

            try
            {
                // The token manager adds the bearer token and sends through the wrapper passed in,
                // so the user agent set above goes with the request.
                using var response = await tokenManager.SendAsync(_httpClient, request, _logger);
                _logger.LogInformation($"DiscoveryAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
                _logger.LogInformation($"DiscoveryAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

                if (response.IsSuccessStatusCode)
                {
                    await using var stream = await response.Content.ReadAsStreamAsync();
                    using var document = await JsonDocument.ParseAsync(stream);
                    var root = document.RootElement;

                    // A success body without a "discovery" property is treated as an unexpected
                    // response, not as an empty result.
                    if (root.TryGetProperty("discovery", out var discoveryElement))
                    {
                        return new Result<Discovery, EntitlementError>.Ok(
                            Utilities.Deserialize(discoveryElement, EntitlementsSourceGenerationContext.Default.Discovery));
                    }

                    return new Result<Discovery, EntitlementError>.Err(new EntitlementError
                    {
                        Kind = ServiceError.ErrorType.UnexpectedResponse,
                        StatusCode = response.StatusCode
                    });
                }

                // Every non-success status goes through here, so 401 and 403 become typed errors
                // and all other codes become Other.
                return await MakeEntitlementErrorFromResponse<Discovery>(response);
            }
            catch (Exception ex)
            {
                return ServiceErrorException<EntitlementError>.Make<Discovery>(ex);
            }
        }

        /// <summary>
        /// Converts an unsuccessful HTTP response to an error result.
        /// Extracts error information from the response JSON payload.
        /// </summary>
        /// <typeparam name="T">Expected type of the successful response data</typeparam>
        /// <param name="response">HTTP response message to parse</param>
        /// <returns>Result containing the error information</returns>
        static async Task<Result<T, EntitlementError>.Err> MakeEntitlementErrorFromResponse<T>(HttpResponseMessage response)
        {
            string statusMessage = string.Empty;
            // The body is parsed only when it is labelled JSON. For any other content type the
            // message stays empty.
            if (response.Content.Headers.ContentType != null &&
                response.Content.Headers.ContentType.MediaType == HttpConstants.ContentTypeJson)
            {
                await using var stream = await response.Content.ReadAsStreamAsync();
                using var document = await JsonDocument.ParseAsync(stream);
                var root = document.RootElement;
                // Only a string "error" property is read. A JSON body of another shape leaves the
                // message empty.
                if (root.TryGetProperty("error", out var errorElement))
                {
                    statusMessage = errorElement.GetString() ?? string.Empty;
                }
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return new(new EntitlementError
                    {
                        Kind = ServiceError.ErrorType.Unauthorized,
                        StatusCode = response.StatusCode,
                        StatusMessage = statusMessage
                    });
                case HttpStatusCode.Forbidden:
                    return new(new EntitlementError
                    {
                        Kind = ServiceError.ErrorType.Forbidden,
                        StatusCode = response.StatusCode,
                        StatusMessage = statusMessage
                    });
                default:
                    return new(new EntitlementError
                    {
                        Kind = ServiceError.ErrorType.Other,
                        StatusCode = response.StatusCode,
                        StatusMessage = statusMessage
                    });
            }
        }
    }
}
