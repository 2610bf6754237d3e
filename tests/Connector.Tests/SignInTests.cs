/*
 * Checks the connector's sign-in and account RPCs end to end: the fixture's gRPC client calls the
 * connector, which talks to the cloud fixture, and GrantsAsync reports the OAuth grant types the
 * token endpoint has served. Two tests change the cloud's setup through SetupAsync and restore it
 * in finally, because the collection fixture is shared. Two tests reach private static methods of
 * the library by reflection, so the PKCE code exchange and the pipe redirect can be run on their
 * own.
 */
using System.Reflection;
using System.Resources;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using Xunit;

namespace Connector.Tests;

/// <summary>
/// Sign-in (PKCE through the CCApi stand-in, 011 and the named pipe; refresh), SignedInUserInfo,
/// GetInstances and GetWorkspaces through the connector's gRPC service and the cloud stand-in.
/// </summary>
[Collection(CloudCollection.Name)]
public class SignInTests(CloudFixture cloud)
{
    [Fact]
    public async Task SignedInUserInfo_gives_the_email_and_id_of_the_user_who_signed_in()
    {
        var reply = await cloud.Client.SignedInUserInfoAsync(new());

        Assert.Equal(cloud.Email, reply.EmailAndId.Name);
        Assert.Equal(cloud.UserId, reply.EmailAndId.Id);
        // The fixture's sign-in must have gone through the authorization-code grant.
        Assert.Contains("authorization_code", await cloud.GrantsAsync());
    }

    [Fact]
    public async Task A_stale_access_token_is_refreshed_with_the_refresh_token()
    {
        // A two-second token lifetime makes the token stale within the test.
        await cloud.SetupAsync(new { token_lifetime_sec = 2 });
        // A fresh connector is needed so its sign-in happens under the short lifetime.
        var connector = new ConnectorFixture();
        try
        {
            await connector.InitializeAsync();
            Assert.Equal(cloud.Email, (await connector.Client.SignedInUserInfoAsync(new())).EmailAndId.Name);
            // Only grants after this count are compared later.
            var grants = (await cloud.GrantsAsync()).Count;

            await Task.Delay(2500);
            var reply = await connector.Client.SignedInUserInfoAsync(new());

            Assert.Equal(cloud.Email, reply.EmailAndId.Name);
            // Exactly one new grant, a refresh, shows the stale token was renewed rather than
            // signed in again.
            Assert.Equal(["refresh_token"], (await cloud.GrantsAsync()).Skip(grants));
        }
        finally
        {
            // The default lifetime is restored before disposing, so later tests in the collection
            // get long-lived tokens.
            await cloud.SetupAsync(new { token_lifetime_sec = 3600 });
            await connector.DisposeAsync();
        }
    }

    [Fact]
    public async Task GetInstances_lists_the_organisations_from_discovery()
    {
        var reply = await cloud.Client.GetInstancesAsync(new());

        Assert.True(reply.ReplyInfo.IsSuccessful, reply.ReplyInfo.Error);
        Assert.Equal(
            [(cloud.OrgId.ToString(), "Test organisation"), (cloud.SecondOrgId.ToString(), "Second organisation")],
            reply.Instances.Select(i => (i.Uuid, i.DisplayName)).OrderBy(i => i.DisplayName != "Test organisation"));
    }

    [Fact]
    public async Task A_discovery_error_reaches_the_caller_with_its_text()
    {
        // Only the text before the first {0} placeholder is fixed, so that prefix is what the
        // error must contain.
        var text = new ResourceManager("BranoTro.Evo.ConnectorRestLib.Resources.ErrorMessages", typeof(Client).Assembly)
            .GetString("ErrorDiscoverInstances")!.Split("{0}")[0];
        // Re-registering the sign-in user with no organisations (the finally block restores both)
        // makes discovery answer Forbidden.
        await cloud.SetupAsync(new { users = new[] { cloud.SignInUser() } });
        try
        {
            var reply = await cloud.Client.GetInstancesAsync(new());

            Assert.False(reply.ReplyInfo.IsSuccessful);
            Assert.Contains(text, reply.ReplyInfo.Error);
            Assert.Contains("Forbidden", reply.ReplyInfo.Error);
            Assert.Empty(reply.Instances);
        }
        finally
        {
            await cloud.SetupAsync(new { users = new[] { cloud.SignInUser(cloud.OrgId, cloud.SecondOrgId) } });
        }
    }

    [Fact]
    public async Task GetWorkspaces_lists_the_workspaces_of_an_instance()
    {
        var names = new[] { "Pit A " + Guid.NewGuid(), "Pit B " + Guid.NewGuid() };
        var created = new List<Guid>();
        foreach (var name in names)
            created.Add((await cloud.NewWorkspaceAsync(cloud.SecondOrgId, name)).Id);

        var reply = await cloud.Client.GetWorkspacesAsync(new() { Value = cloud.SecondOrgId.ToString() });

        Assert.True(reply.ReplyInfo.IsSuccessful, reply.ReplyInfo.Error);
        // Other workspaces may already exist in the organisation, so only this test's names are
        // compared, and they are expected in creation order.
        Assert.Equal(created.Zip(names, (id, name) => (id.ToString(), name)),
            reply.Workspaces.Select(w => (w.Uuid, w.DisplayName)).Where(w => names.Contains(w.DisplayName)));
    }

    [Fact]
    public async Task A_code_exchanged_with_another_code_verifier_gives_no_token()
    {
        // The exchange method is private and static, so it is invoked by reflection with a null
        // target.
        var exchange = typeof(BccAuthUtils).GetMethod("RequestTokenBundleFromAuthCode", BindingFlags.NonPublic | BindingFlags.Static)!;
        var verifier = AuthCodeGenerator.CodeVerifier();

        var rightCode = await RequestCodeAsync(AuthCodeGenerator.CodeChallenge(verifier));
        // Both codes are bound to the same challenge, so only the verifier sent with each decides
        // the outcome.
        var wrongCode = await RequestCodeAsync(AuthCodeGenerator.CodeChallenge(verifier));
        var right = await (Task<OAuthTokenBundle?>)exchange.Invoke(null, [rightCode, verifier, cloud.EvoEnv])!;
        // A freshly generated verifier does not match the challenge, so the exchange yields no
        // bundle.
        var wrong = await (Task<OAuthTokenBundle?>)exchange.Invoke(null, [wrongCode, AuthCodeGenerator.CodeVerifier(), cloud.EvoEnv])!;

        Assert.NotNull(right);
        Assert.Null(wrong);
    }

    /// <summary>
    /// The desktop connection client's token request for a code challenge, with the redirect
    /// read from the pipe as BccAuthCodeRequester reads it.
    /// </summary>
    private async Task<string> RequestCodeAsync(string codeChallenge)
    {
        var state = AuthCodeGenerator.StateParameter();
        using var bcc = new BccApiHandler();
        // Zero is the success return of the token request call.
        Assert.Equal(0, BccApiInterop.CCApi_InitiateTokenRequest(bcc.ApiHandle, cloud.EvoEnv.ClientId.Name,
            "openid", cloud.EvoEnv.RedirectUriBcc, codeChallenge, state));
        var receive = (Task<string?>)typeof(BccAuthCodeRequester)
            .GetMethod("GetAuthCodeThroughNamedPipe", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, ["evoconnector_" + Guid.NewGuid(), state])!;
        return (await receive)!;
    }
}
