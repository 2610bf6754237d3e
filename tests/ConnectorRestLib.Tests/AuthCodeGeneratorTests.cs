/*
 * Checks the code-verifier helpers. The challenge is the SHA-256 of the verifier in unpadded
 * URL-safe Base64, and the random bytes come from the replaceable static GenerateBytes delegate,
 * which the second test pins and then restores.
 */
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;

namespace ConnectorRestLib.Tests;

public class AuthCodeGeneratorTests
{
    [Fact]
    public void Challenge_is_the_S256_of_the_verifier()
    {
        // Expected value: `printf %s VERIFIER | openssl dgst -sha256 -binary | base64`, made URL-safe.
        Assert.Equal("GkgEIGrU77Et628-zv0EIDDvjG8hZI-iBf47IUAhFxU",
            AuthCodeGenerator.CodeChallenge("dBjftJeZ4CVP-mJ92K9mLrE4Hq3Pl0jpZ4yGYmRHUIY"));
    }

    [Fact]
    public void Verifier_and_state_are_unpadded_url_safe_base64()
    {
        var generate = AuthCodeGenerator.GenerateBytes;
        try
        {
            // 0xFB bytes encode to "+/v7" in plain Base64.
            AuthCodeGenerator.GenerateBytes = n => Enumerable.Repeat((byte)0xFB, n).ToArray();
            var verifier = AuthCodeGenerator.CodeVerifier();
            var state = AuthCodeGenerator.StateParameter();
            // 86 unpadded characters means 64 random bytes (64 × 4 / 3 rounds up to 86), and 22
            // characters for the state means 16 bytes.
            Assert.Equal(86, verifier.Length);
            Assert.StartsWith("-_v7", verifier);
            Assert.Equal(22, state.Length);
            Assert.DoesNotContain('=', verifier + state);
            Assert.DoesNotContain('+', verifier + state);
            Assert.DoesNotContain('/', verifier + state);
        }
        finally
        {
            // GenerateBytes is static, so leaving the fixed bytes in place would feed them to
            // every later caller.
            AuthCodeGenerator.GenerateBytes = generate;
        }
    }
}
