// CloudFixture: for every test that needs the cloud service.
// It starts the cloud-service stand-in (stubs/CloudService) on its fixed ports (identity HTTPS
// localhost:5443, hubs and blobs http://localhost:5080), sets it up with two users (the first one
// signs in), two organisations and one hub, then starts the connector (ConnectorFixture) against it.
// Use: mark the test class [Collection(CloudCollection.Name)] and take a CloudFixture. It gives
//   Client                 the running connector's gRPC client (signs in on first use, through the
//                          CCApi stand-in, 011 and the named pipe);
//   OrgId, SecondOrgId, UserId, Email, ColleagueId, HubUrl   what the stand-in was set up with;
//   EvoEnv, TokenManager   an EvoEnvironment and a signed-in OAuthTokenManager (same user) for
//                          calling 009 in the test process;
//   Http, Workspaces, Goose, NewWorkspaceAsync   009's clients on one HTTP client for those calls,
//                          and a new workspace through them;
//   SetupAsync(setup)      POST /admin/setup (users, hubs, organisations, token lifetime);
//   GrantsAsync()          the grant types of the tokens issued so far.
// Only one stand-in can run (fixed ports): keep every test that needs it in this collection.
// The test host trusts the stand-in's certificate through SSL_CERT_FILE (cloud.runsettings).
using System.Diagnostics;
using System.Net.Http.Json;
using System.Reflection;
using System.Text;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.Workspaces.V1;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Connector.Tests;

public class CloudFixture : ConnectorFixture, IAsyncLifetime
{
    public static readonly Uri HubUrl = new("http://localhost:5080/");
    public Guid OrgId { get; } = Guid.NewGuid();
    public Guid SecondOrgId { get; } = Guid.NewGuid();
    public string UserId { get; } = Guid.NewGuid().ToString();
    public string Email => "ann.tester@example.com";
    public string ColleagueId { get; } = Guid.NewGuid().ToString();

    public EvoEnvironment EvoEnv { get; } = new()
    {
        ClientId = new() { Name = ClientId, IsUat = true },
        IdHost = new() { Uat = "localhost:5443", NonUat = "localhost:5443" },
        IdApiHost = new() { Uat = "localhost:5443", NonUat = "localhost:5443" },
        RedirectUriBcc = "evoconnector://signin",
        UserAgent = "CONNECTOR-TESTS/1.0",
    };

    private OAuthTokenManager? _tokenManager;
    public OAuthTokenManager TokenManager => _tokenManager ??= new OAuthTokenManager(EvoEnv);

    private EvoHttpClient? _http;
    public EvoHttpClient Http => _http ??= new EvoHttpClient(EvoEnv);
    public WorkspacesClient Workspaces => new(NullLogger<WorkspacesClient>.Instance, Http);
    public GooseClient Goose => new(NullLogger<GooseClient>.Instance, Http, EvoEnv);

    public async Task<Workspace> NewWorkspaceAsync(Guid org, string name, string description = "") =>
        (await Workspaces.CreateWorkspaceAsync(TokenManager, HubUrl, org, new(name, description))).AsOk().Value;

    public static readonly HttpClient Admin = new() { BaseAddress = HubUrl };
    private Process? _stub;
    private readonly StringBuilder _stubOutput = new();

    public static string CloudServiceDll => typeof(CloudFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
        .Single(a => a.Key == "CloudServiceDll").Value!;

    public async Task SetupAsync(object setup) =>
        (await Admin.PostAsJsonAsync("admin/setup", setup)).EnsureSuccessStatusCode();

    public async Task<List<string>> GrantsAsync() => (await Admin.GetFromJsonAsync<List<string>>("admin/grants"))!;

    /// <summary>The signed-in user as set up, member of the given organisations.</summary>
    public object SignInUser(params Guid[] organizations) =>
        new { id = UserId, email = Email, name = "Ann Tester", organizations };

    protected override async Task BeforeStartAsync()
    {
        var trust = Environment.GetEnvironmentVariable("SSL_CERT_FILE") ?? Path.Combine(Path.GetTempPath(), "evo-cloud-stub", "trust.pem");
        // The connector started next inherits it.
        Environment.SetEnvironmentVariable("SSL_CERT_FILE", trust);
        // Waits for the line the stand-in prints once it listens; while another run's stand-in
        // holds the fixed ports, this one exits, and is started again a little later.
        for (var deadline = DateTime.UtcNow.AddSeconds(180); !await StartStandInAsync(Path.GetDirectoryName(trust)!);)
        {
            if (DateTime.UtcNow > deadline || !StubOutput.Contains("address already in use", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"The cloud-service stand-in exited with {_stub!.ExitCode}:\n{StubOutput}");
            await Task.Delay(2000);
        }
        await SetupAsync(new
        {
            users = new[] { SignInUser(OrgId, SecondOrgId), new { id = ColleagueId, email = "bo.colleague@example.com", name = "Bo Colleague", organizations = new[] { OrgId } } },
            hubs = new[] { new { code = "local", display_name = "Local hub", url = HubUrl.ToString() } },
            organizations = new[] { new { id = OrgId, display_name = "Test organisation" }, new { id = SecondOrgId, display_name = "Second organisation" } },
            service_access = new[] { new { hub_code = "local", org_id = OrgId, services = new[] { "evo" } }, new { hub_code = "local", org_id = SecondOrgId, services = new[] { "evo" } } },
        });
    }

    private string StubOutput { get { lock (_stubOutput) return _stubOutput.ToString(); } }

    private async Task<bool> StartStandInAsync(string certDir)
    {
        lock (_stubOutput) _stubOutput.Clear();
        _stub?.Dispose();
        _stub = StartDotnet(CloudServiceDll, _stubOutput, "--CertDir", certDir);
        for (var deadline = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < deadline; await Task.Delay(100))
        {
            if (StubOutput.Contains("stand-in listening"))
                return true;
            if (_stub.HasExited)
            {
                _stub.WaitForExit();
                return false;
            }
        }
        throw new TimeoutException($"The cloud-service stand-in did not start:\n{StubOutput}");
    }

    public new async Task DisposeAsync()
    {
        _tokenManager?.Dispose();
        _http?.Dispose();
        await base.DisposeAsync();
        Stop(_stub);
    }
}

[CollectionDefinition(Name)]
public class CloudCollection : ICollectionFixture<CloudFixture>
{
    public const string Name = "Cloud";
}
