using BranoTro.Evo.ConnectorRestLib.EvoIdentity;

using System;

public static class OAuthTokenBundleHelper
{
    public static bool HasStaleAccessToken(OAuthTokenBundle oAuthTokenBundle)
    {
        // We add a small margin before expiration to avoid using a token
        // that expires while the request is being processed.
        // For short-lived tokens, we use a 10% margin
        // and for long-lived tokens, we use a 60-second margin.
        TimeSpan duration = DateTime.UtcNow - oAuthTokenBundle.RequestTimestampUtc;
        // A request time in the future means the clock has changed, so the token is treated as
        // stale.
        if (duration.TotalSeconds < 0)
        {
            // The system clock has changed
            return true;
        }
        // Takes the later of the two limits: 100 s gives 90 s (a 10% margin), and 3600 s gives
        // 3540 s (a 60 s margin).
        double expiryMarginSec = Math.Max(oAuthTokenBundle.ExpiresInSec * 0.9, oAuthTokenBundle.ExpiresInSec - 60);
        return duration.TotalSeconds > expiryMarginSec;
    }
}
