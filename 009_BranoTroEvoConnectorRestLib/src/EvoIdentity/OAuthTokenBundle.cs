namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;

/// <summary>
/// Record type containing all required OAuth token information
/// </summary>
/// <param name="AccessToken">The access token with a lifetime specified by <paramref name="ExpiresInSec"/></param>
/// <param name="RefreshToken">The long-lived refresh token that allows the connector to "refresh" tokens when they expire</param>
/// <param name="IdToken">"ID token" which is used to check the identity of the requesting user, not needed for API calls</param>
/// <param name="ExpiresInSec">Lifetime of the token in seconds; used to determine when to refresh the access token</param>
/// <param name="TokenType">Either "Bearer" or "Basic", in this case always "Bearer"</param>
/// <param name="RequestTimestampUtc">The time stamp (in UTC) when the tokens were generated</param>
public record OAuthTokenBundle(
    string AccessToken,
    string RefreshToken,
    string IdToken,
    int ExpiresInSec,
    string TokenType,
    DateTime RequestTimestampUtc);
