/*
 * Runs the REST library's workspace, role, object, health-check, version, import-model, upload and
 * download calls directly against the shared cloud fixture, and separately runs the HTTP listener
 * against a plain HttpClient. Each cloud test creates its own workspace under a random name, so
 * the tests never see each other's objects. The token manager, organisation id and hub URL come
 * from the collection fixture. Each call's result is unwrapped with AsOk or AsErr to the side the
 * test expects.
 */
using System.Net;
using System.Text;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Common;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.UiModel;
using BranoTro.Evo.ConnectorRestLib.Workspaces.V1;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Connector.Tests;

/// <summary>
/// 009's public calls that the connector doesn't make here (the import dialog's model only runs on
/// Windows), against the cloud stand-in, signed in as the fixture's user.
/// </summary>
[Collection(CloudCollection.Name)]
public class RestLibraryTests(CloudFixture cloud)
{
    private WorkspacesClient Workspaces => cloud.Workspaces;
    private GooseClient Goose => cloud.Goose;
    private static readonly Uri Hub = CloudFixture.HubUrl;

    /// <summary>
    /// The GUID keeps each name unique per test, and the fixed description is what the read-back
    /// assertion checks.
    /// </summary>
    private Task<Workspace> NewWorkspaceAsync() => cloud.NewWorkspaceAsync(cloud.OrgId, "Site " + Guid.NewGuid(), "drill data");

    [Fact]
    public async Task A_workspace_is_created_read_and_deleted()
    {
        var created = await NewWorkspaceAsync();

        // The three fields are compared as one tuple, so a failure shows all of them at once.
        var read = (await Workspaces.GetWorkspaceAsync(cloud.TokenManager, Hub, cloud.OrgId, created.Id)).AsOk().Value;
        Assert.Equal((created.Id, created.Name, "drill data"), (read.Id, read.Name, read.Description));

        Assert.True((await Workspaces.DeleteWorkspaceAsync(cloud.TokenManager, Hub, cloud.OrgId, created.Id)).IsOk());
        // Reading the deleted workspace must fail with both the NotFound kind and HTTP 404, not
        // only one of them.
        var gone = (await Workspaces.GetWorkspaceAsync(cloud.TokenManager, Hub, cloud.OrgId, created.Id)).AsErr().Value;
        Assert.Equal((ServiceError.ErrorType.NotFound, HttpStatusCode.NotFound), (gone.Kind, gone.StatusCode));
    }

    [Fact]
    public async Task A_workspace_without_a_name_is_rejected_with_the_invalid_parameter()
    {
        // A name made of a single space counts as missing, and the validation error names exactly
        // one parameter.
        var error = (await Workspaces.CreateWorkspaceAsync(cloud.TokenManager, Hub, cloud.OrgId, new(" "))).AsErr().Value;

        Assert.Equal(ServiceError.ErrorType.ValidationError, error.Kind);
        Assert.Equal("name", Assert.Single(error.InvalidParams).Name);
    }

    [Fact]
    public async Task An_object_without_a_schema_is_rejected_with_the_json_path()
    {
        var workspace = await NewWorkspaceAsync();

        // The body has no "schema" property, so the object is refused, and the error comes back as
        // the InvalidObjectGooseError subtype carrying the JSON path.
        var error = (await Goose.CreateObjectAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, "wall.json", """{"name":"wall"}""")).AsErr().Value;

        Assert.Equal((ServiceError.ErrorType.ValidationError, HttpStatusCode.BadRequest), (error.Kind, error.StatusCode));
        Assert.Equal("$.schema", Assert.IsType<GooseError.InvalidObjectGooseError>(error).JsonPath);
    }

    [Fact]
    public async Task An_assigned_role_is_listed_with_the_workspace_users()
    {
        var workspace = await NewWorkspaceAsync();
        // The API takes the colleague as a Guid, while the replies carry user ids as strings.
        var colleague = Guid.Parse(cloud.ColleagueId);

        var assigned = (await Workspaces.AssignUserRoleAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id,
            WorkspacesClient.RoleType.Editor, colleague)).AsOk().Value;
        Assert.Equal(("editor", cloud.ColleagueId), (assigned.Role, assigned.UserId));

        var all = (await Workspaces.ListUserRolesAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id)).AsOk().Value;
        // OrderBy on a bool puts false first, so the owner row (the fixture's own user) comes
        // before the editor whatever order the service lists them in.
        Assert.Equal([(cloud.UserId, "owner", cloud.Email), (cloud.ColleagueId, "editor", "bo.colleague@example.com")],
            all.Select(u => (u.UserId, u.Role, u.Email)).OrderBy(u => u.Role != "owner"));
        // Passing the colleague's id narrows the list to that one user.
        var one = (await Workspaces.ListUserRolesAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, colleague)).AsOk().Value;
        Assert.Equal(cloud.ColleagueId, Assert.Single(one).UserId);
    }

    [Fact]
    public async Task The_health_checks_answer_without_signing_in()
    {
        // Neither health check takes the token manager, so both run without a signed-in token.
        var workspaces = (await Workspaces.HealthCheckAsync(Hub, true, true)).AsOk().Value;
        var goose = (await Goose.HealthCheckAsync(Hub, [new("full", true)])).AsOk().Value;

        Assert.False(string.IsNullOrEmpty(workspaces.Status));
        Assert.False(string.IsNullOrEmpty(goose.Status));
        Assert.False(string.IsNullOrEmpty(goose.Dependencies.DataStorage));
    }

    [Fact]
    public async Task ListVersionIds_gives_the_latest_version_of_each_object()
    {
        var workspace = await NewWorkspaceAsync();
        const string json = """{"schema":"/objects/design-geometry/1.1.0/design-geometry.schema.json","name":"wall"}""";
        var first = (await Goose.CreateObjectAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, "walls/wall.json", json)).AsOk().Value;
        // Inserting the first object's uuid before "name" makes the second create at the same path
        // a new version of that object rather than a new object.
        var again = json.Replace("\"name\"", $"\"uuid\":\"{first.ObjectId}\",\"name\"");
        var second = (await Goose.CreateObjectAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, "walls/wall.json", again)).AsOk().Value;
        // A different path with no uuid makes a separate object, with a single version.
        var other = (await Goose.CreateObjectAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, "walls/other.json", json)).AsOk().Value;

        var latest = (await Goose.ListVersionIdsAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id,
            [Guid.Parse(first.ObjectId), Guid.Parse(other.ObjectId)])).AsOk().Value;

        Assert.NotEqual(first.VersionId, second.VersionId);
        // The first object must map to the second create's version id, and the other object to its
        // only version.
        Assert.Equal([(first.ObjectId, second.VersionId), (other.ObjectId, other.VersionId)],
            latest.Select(v => (v.ObjectId, v.VersionId)).OrderBy(v => v.ObjectId != first.ObjectId));
    }

    [Fact]
    public async Task The_import_model_lists_only_the_objects_of_the_supported_schemas()
    {
        var workspace = await NewWorkspaceAsync();
        // Three objects are stored, but only the design-geometry and triangle-mesh schemas are
        // asked for below, so the pointset must be left out.
        foreach (var (path, schema) in new[] { ("walls/wall.json", "design-geometry/1.1.0/design-geometry"),
                     ("mesh.json", "triangle-mesh/2.2.0/triangle-mesh"), ("points.json", "pointset/1.0.1/pointset") })
            await Goose.CreateObjectAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, path, $$"""{"schema":"/objects/{{schema}}.schema.json"}""");
        var entitlements = new EntitlementsHttpClient(NullLogger<EntitlementsHttpClient>.Instance, cloud.Http, cloud.EvoEnv);
        // The import model needs a Client built from an OAuth client and the same entitlements
        // client it is given itself.
        var client = new Client(new OAuthHttpClient(NullLogger<OAuthHttpClient>.Instance, cloud.Http, cloud.EvoEnv), entitlements, cloud.EvoEnv);
        IImportModel model = new ImportModel(cloud.TokenManager, client, entitlements, cloud.EvoEnv, cloud.OrgId, workspace.Id);

        var items = (await model.GetImportableItemsFromEvo(
            [BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0.DesignGeometry.SchemaName, BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.SchemaName])).AsOk().Value;

        // DataLocation is the folder with leading and trailing slashes, and an object at the root
        // gets "/".
        Assert.Equal([("/walls/", "wall.json"), ("/", "mesh.json")], items.Select(i => (i.DataLocation, i.Name)).OrderBy(i => i.Name != "wall.json"));
    }

    [Fact]
    public async Task Uploaded_data_is_known_to_the_service_and_downloads_again()
    {
        var workspace = await NewWorkspaceAsync();
        const string name = "0a1b2c3d";
        // Before any upload, the single link returned for the name reports that the data does not
        // exist yet.
        var link = Assert.Single((await Goose.GetUploadUrlsAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, [name])).AsOk().Value);
        Assert.False(link.Exists);

        Assert.True((await Goose.UploadDataAsync(new Uri(link.UploadUrl), "[1,2,3]", "BlockBlob")).IsOk());

        // After the upload the same query reports the data as present.
        Assert.True(Assert.Single((await Goose.GetUploadUrlsAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, [name])).AsOk().Value).Exists);
        // The mesh refers to the uploaded data by its name in triangles.data.
        var json = """{"schema":"/objects/triangle-mesh/2.2.0/triangle-mesh.schema.json","triangles":{"data":"0a1b2c3d"}}""";
        await Goose.CreateObjectAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, "mesh.json", json);
        var stored = (await Goose.GetObjectAsync(cloud.TokenManager, Hub, cloud.OrgId, workspace.Id, "mesh.json")).AsOk().Value;
        using var blobs = new BinaryBlobs();
        // BinaryBlobs fetches the object's data links and then hands back each blob's bytes by
        // name.
        await blobs.Download(stored.Links.Data);
        Assert.Equal("[1,2,3]", Encoding.UTF8.GetString(blobs.GetBytesData(name)));
    }
}

/// <summary>
/// Starts the listener on a free loopback port, sends it a real GET with a query string, and checks
/// that the query reaches the context and that the reply body reaches the caller.
/// </summary>
public class EvoHttpListenerTests
{
    [Fact]
    public async Task The_listener_hands_over_the_query_and_answers_the_request()
    {
        var port = ConnectorFixture.FreeLoopbackPort();
        var listener = EvoHttpListenerFactory.Create();
        listener.AddPrefix($"http://localhost:{port}/");
        listener.Start();
        try
        {
            using var http = new HttpClient();
            // The request is started but not awaited, so the listener can pick it up while it is
            // still pending.
            var request = http.GetStringAsync($"http://localhost:{port}/callback?code=c-42&state=s");

            var context = await listener.GetContextAsync();
            Assert.Equal("c-42", context.GetRequestQueryString("code"));
            context.SendResponse(200, "text/plain", false, false, "signed in", true);

            // The client's task only completes once SendResponse has answered, so this awaits the
            // round trip.
            Assert.Equal("signed in", await request);
        }
        finally
        {
            // Closing in finally frees the port even when an assertion fails.
            listener.Close();
        }
    }
}
