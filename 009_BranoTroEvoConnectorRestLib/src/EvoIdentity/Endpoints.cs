/*
 * Builds HTTPS URIs for the identity host: the site root, the token endpoint, and the userinfo
 * path relative to the root.
 */
namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;

public static class Endpoints
{
    public static Uri EvoIdpHost(string idHost)
    {
        return new Uri($"https://{idHost}/");
    }

    public static string EvoRelativeAccessTokenRelativeUrl()
    {
        return "connect/token";
    }

    public static Uri EvoAccessTokenUrl(string idHost)
    {
        return new Uri($"https://{idHost}/{EvoRelativeAccessTokenRelativeUrl()}");
    }

    public static string EvoUserInfoRelativeUrl()
    {
        return "connect/userinfo";
    }

    public static Uri EvoIdApiHost(string idApiHost)
    {
        return new Uri($"https://{idApiHost}/");
    }
}
