/*
 * Fetches the signed-in user's email and subject id from the identity provider's userinfo
 * endpoint. The constructor replaces the injected HTTP client's user agent with the environment's.
 * Each call builds a GET request, has the token manager send it, and parses the JSON body. The
 * result is Ok only for a success status whose body has both fields; otherwise it is an error
 * message.
 */
using BranoTro.Evo.ConnectorRestLib.Resources;
using Microsoft.Extensions.Logging;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Web;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;

public class OAuthHttpClient
{
    private readonly ILogger<OAuthHttpClient> _logger;
    private readonly IEvoHttpClient _httpClient;

    private readonly EvoEnvironment _environment;
    public OAuthHttpClient(ILogger<OAuthHttpClient> logger, IEvoHttpClient httpClient, EvoEnvironment environment)
    {
        _logger = logger;
        _httpClient = httpClient;
        _environment = environment;
        // Cleared before adding, so the client carries the environment's user agent set at
        // construction.
        _httpClient.ClearUserAgent();
        _httpClient.AddUserAgent(_environment.UserAgent);
    }


    /// <summary>
    /// Retrieve user information
    /// </summary>
    /// <returns></returns>
    public async Task<Result<UserInfo, string>> UserInfoAsync(IOAuthTokenManager tokenManager)
    {
        _logger.LogInformation("UserInfoAsync Started");

        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Get,
            RequestUri = new Uri(Endpoints.EvoIdpHost(Utilities.GetIdHost(_environment)), Endpoints.EvoUserInfoRelativeUrl())
        };
        
        _logger.LogInformation($"UserInfoAsync Request URL: {request.RequestUri}");

        try
        {
            // Sending goes through the token manager rather than the HTTP client directly; the
            // response is disposed when the method returns.
            using var response = await tokenManager.SendAsync(_httpClient, request, _logger);

            _logger.LogInformation($"UserInfoAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
            _logger.LogInformation($"UserInfoAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");

            if (response.IsSuccessStatusCode)
            {
                //...Retrieve information
                using var stream = await response.Content.ReadAsStreamAsync();
                using var responseResult = await JsonDocument.ParseAsync(stream);
                var root = responseResult.RootElement;

                // Both properties must exist. GetString returns null for a JSON null and throws
                // for a non-string value, which the catch below turns into an Err.
                if (root.TryGetProperty("email", out JsonElement emailElement) &&
                    root.TryGetProperty("sub", out JsonElement idElement))
                {
                    return new Result<UserInfo, string>.Ok(new UserInfo(
                        emailElement.GetString(),
                        idElement.GetString()
                    ));
                }
            }

            // A non-success status and a body missing either field both yield this same generic
            // message.
            return new Result<UserInfo, string>.Err(ErrorMessages.ErrorIdentityUserInfo);
        }
        catch (Exception e)
        {
            // Covers network failures, malformed JSON and non-string field values, surfacing only
            // the exception message.
            return new Result<UserInfo, string>.Err(e.Message);
        }
    }
}
