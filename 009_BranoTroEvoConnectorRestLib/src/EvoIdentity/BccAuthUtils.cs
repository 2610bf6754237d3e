using System.Text.Json;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;

public static class BccAuthUtils
{
    /// <summary>
    /// From PKCE Browser interaction, retrieve a bundle of tokens needed for the connector
    /// </summary>
    /// <param name="env"></param>
    /// <param name="bccApiHandler"></param>
    /// <returns></returns>
    public static async Task<OAuthTokenBundle?> RequestTokenBundle(EvoEnvironment env, BccApiHandler bccApiHandler)
    {
        // The same verifier must reach both the browser request and the token exchange, or the
        // identity server rejects the code.
        var codeVerifier = AuthCodeGenerator.CodeVerifier();
        var authCode = await BccAuthCodeRequester.RequestAuthCodeWithRetriesAsync(env, bccApiHandler, codeVerifier);
        // A null code means the browser flow gave up after its retries, so no token request is
        // made.
        if (authCode == null)
        {
            return null;
        }
        return await RequestTokenBundleFromAuthCode(authCode, codeVerifier, env);
    }

    /// <summary>
    /// From a persisted refreshToken, retrieve a bundle of tokens needed for the connector
    /// </summary>
    /// <param name="refreshToken"></param>
    /// <param name="env"></param>
    /// <returns></returns>
    public static async Task<OAuthTokenBundle?> RequestTokenBundleFromRefreshToken(string refreshToken, EvoEnvironment env)
    {
        var paramsRefreshToken = new Dictionary<string, string>
        {
            { "grant_type", "refresh_token" },  // static string in both cases
            { "refresh_token", refreshToken },  // <-- input
            { "client_id", env.ClientId.Name }  // static client name (also unique)
        };
        return await RequestTokenBundle(paramsRefreshToken, env);
    }

    /// <summary>
    /// Shared by both grant types; only the form fields differ, while the endpoint and response
    /// handling are the same.
    /// </summary>
    private static async Task<OAuthTokenBundle?> RequestTokenBundle(Dictionary<string, string> tokenRequest, EvoEnvironment env)
    {
        var http = new HttpClient();
        var content = new FormUrlEncodedContent(tokenRequest);
        http.DefaultRequestHeaders.Add("Accept", "application/json");
        var accessTokenUrl = Endpoints.EvoAccessTokenUrl(Utilities.GetIdHost(env)).ToString();
        var response = await http.PostAsync(accessTokenUrl, content);
        if (!response.IsSuccessStatusCode)
            return null;
        // Values arrive as JsonElement objects, so each field is read through ToString rather than
        // cast.
        var res = (Dictionary<string, object>?)JsonSerializer.Deserialize(await response.Content.ReadAsStringAsync(), typeof(Dictionary<string, object>));
        if (res == null)
            return null;
        // A missing key throws KeyNotFoundException instead of returning null, so every one of
        // these five fields must be present.
        var accessToken = res["access_token"].ToString();
        var refreshToken = res["refresh_token"].ToString();
        var idToken = res["id_token"].ToString();
        // Convert.ToInt32 throws on a non-numeric value; a lifetime of 0 is treated as no usable
        // token.
        var expiresIn = Convert.ToInt32(res["expires_in"].ToString());
        var tokenType = res["token_type"].ToString();
        if (accessToken == null || idToken == null || expiresIn == 0 || tokenType == null || refreshToken == null) return null;
        // The timestamp is taken after the response arrives, so expiry computed from it lands
        // slightly later than the server's own clock.
        return new OAuthTokenBundle(accessToken, refreshToken, idToken, expiresIn, tokenType, DateTime.UtcNow);
    }
    private static async Task<OAuthTokenBundle?> RequestTokenBundleFromAuthCode(string code, string codeVerifier, EvoEnvironment env)
    {
        var paramsAuthCode = new Dictionary<string, string>
        {
            { "grant_type", "authorization_code" }, // static string in both cases
            { "code", code },                       // <-- input
            { "code_verifier", codeVerifier },      // as for PKCE
            { "client_id", env.ClientId.Name },     // static client name (also unique)
            { "redirect_uri", env.RedirectUriBcc }
        };
        return await RequestTokenBundle(paramsAuthCode, env);
    }
}
