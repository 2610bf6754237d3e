using System;
using System.Security.Cryptography;
using System.Text;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;
/// <summary>
/// Builds PKCE verifier, challenge and OAuth state strings.
/// </summary>
public static class AuthCodeGenerator
{
    /// <summary>
    /// Can be replaced, for example so tests get fixed bytes; every value produced here comes from
    /// it.
    /// </summary>
    public static Func<int, byte[]> GenerateBytes = RandomBytes;

    /// <summary>
    /// Generates a code verifier string. </summary>
    /// <returns>A string of 86 Url safe characters to use as a code verifier for the Proof Key
    /// for Code Exchange (PKCE) flow.</returns>
    public static string CodeVerifier()
    {
        // 64 bytes give 88 Base64 characters, and dropping the two padding characters leaves 86,
        // inside the 43 to 128 range PKCE allows.
        return UrlSafeBase64Encode(GenerateBytes(64));
    }

    /// <summary>
    /// Computes a PKCE code challenge for a given code verifier. </summary>
    /// <param name="codeVerifier">A code verifier string.</param>
    /// <returns>The derived code challenge. </returns>
    public static string CodeChallenge(string codeVerifier)
    {
        using (var sha256 = SHA256.Create())
        {
            // S256 method: Base64url of SHA-256 over the ASCII verifier; the 32-byte hash gives 43
            // characters.
            var bytes = sha256.ComputeHash(Encoding.ASCII.GetBytes(codeVerifier));
            return UrlSafeBase64Encode(bytes);
        }
    }

    /// <summary>
    /// Generates a random string to populate OAuth 2.0 state parameter for Bentley Connection
    /// Client. </summary>
    /// <returns>A string of 22 url safe characters to use as state in the authorization code
    /// request.</returns>
    public static string StateParameter()
    {
        // 16 bytes give 24 Base64 characters; removing "==" leaves 22.
        return UrlSafeBase64Encode(GenerateBytes(16));
    }

    /// <summary>
    /// Base64url without padding: '+' becomes '-', '/' becomes '_', and trailing '=' is removed.
    /// </summary>
    private static string UrlSafeBase64Encode(byte[] value)
    {
        return Convert.ToBase64String(value)
            .TrimEnd('=')
            .Replace('+', '-')
            .Replace('/', '_');
    }

    private static byte[] RandomBytes(int length)
    {
        var rng = RandomNumberGenerator.Create();
        var bytes = new byte[length];
        rng.GetBytes(bytes);
        return bytes;
    }
}
