// Stand-in for the cloud service that 009's REST clients talk to: the identity host (authorize,
// token, user info), entitlements discovery, the geoscience-object service, the workspace service
// and blob storage. It keeps in memory what it is sent and answers from it; hubs, organisations
// and users come from --Setup <file.json> or POST /admin/setup (see Store.cs).
// Every route answers on both ports: HTTPS on HttpsPort (5443, identity) and HTTP on HttpPort
// (5080, hubs and blobs; the CCApi stand-in plays the browser there).
// Start: dotnet run --project stubs/CloudService -- [--HttpsPort 5443] [--HttpPort 5080] [--Setup f.json] [--CertDir dir]
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using CloudService;
using Microsoft.AspNetCore.Mvc;

var builder = WebApplication.CreateBuilder(args);
var httpsPort = builder.Configuration.GetValue("HttpsPort", 5443);
var httpPort = builder.Configuration.GetValue("HttpPort", 5080);
var certificate = Tls.LoadOrCreate(builder.Configuration["CertDir"] ?? Tls.DefaultDir);
builder.WebHost.ConfigureKestrel(k =>
{
    k.ListenLocalhost(httpPort);
    k.ListenLocalhost(httpsPort, listen => listen.UseHttps(certificate));
});
var json = new JsonSerializerOptions(JsonSerializerDefaults.Web) { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower };
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower);
builder.Services.AddRequestDecompression();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
app.UseRequestDecompression();

var store = new Store();
if (builder.Configuration["Setup"] is string setupFile)
    store.Apply(JsonSerializer.Deserialize<Setup>(File.ReadAllText(setupFile), json)!);

string NewToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
object AuthorOf(User u) => new { u.Id, u.Email, u.Name };
IResult Problem(int status, string title, string detail, Dictionary<string, object?>? extra = null)
{
    var body = new Dictionary<string, object?> { ["status"] = status, ["title"] = title, ["detail"] = detail };
    foreach (var kv in extra ?? []) body[kv.Key] = kv.Value;
    return Results.Json(body, statusCode: status);
}
// The caller of a hub or identity route, from its bearer token; null when missing or expired.
User? Caller(HttpRequest request)
{
    var header = request.Headers.Authorization.ToString();
    if (!header.StartsWith("Bearer ")) return null;
    lock (store.Lock)
        return store.AccessTokens.TryGetValue(header["Bearer ".Length..], out var t) && t.Expires > DateTime.UtcNow
            ? store.UserById(t.UserId) : null;
}
IResult Unauthorized() => Problem(401, "Unauthorized", "The access token is missing, unknown or expired.");

// ---- admin (tests and start-up) ----
app.MapPost("/admin/setup", (Setup setup) => { store.Apply(setup); return Results.NoContent(); });
app.MapGet("/admin/grants", () => { lock (store.Lock) return Results.Json(store.Grants.ToList()); });

// ---- identity ----
// The browser step of the PKCE sign-in: the signed-in user consents at once and is sent back to
// redirect_uri with a one-time code bound to the code challenge.
app.MapGet("/connect/authorize", (string client_id, string redirect_uri, string code_challenge, string state, string? code_challenge_method) =>
{
    var back = redirect_uri + (redirect_uri.Contains('?') ? "&" : "?");
    lock (store.Lock)
    {
        if (store.SignInUser is not User user)
            return Results.Redirect(back + "error=access_denied&state=" + Uri.EscapeDataString(state));
        // Here a missing code_challenge_method passes as if it were S256, and the token step
        // always hashes the verifier with SHA-256. RFC 7636 instead takes a missing method as
        // plain and compares the verifier unhashed.
        if (code_challenge_method is not (null or "S256"))
            return Results.Redirect(back + "error=invalid_request&state=" + Uri.EscapeDataString(state));
        var code = NewToken();
        store.Codes[code] = new AuthCode(code_challenge, client_id, redirect_uri, user);
        return Results.Redirect(back + "code=" + code + "&state=" + Uri.EscapeDataString(state));
    }
});

app.MapPost("/connect/token", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var grant = form["grant_type"].ToString();
    User? user = null;
    lock (store.Lock)
    {
        if (grant == "authorization_code" && store.Codes.Remove(form["code"].ToString(), out var code))
        {
            var challenge = Convert.ToBase64String(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString())))
                .TrimEnd('=').Replace('+', '-').Replace('/', '_');
            if (challenge == code.Challenge && form["client_id"] == code.ClientId && form["redirect_uri"] == code.RedirectUri)
                user = code.User;
        }
        else if (grant == "refresh_token" && store.RefreshTokens.Remove(form["refresh_token"].ToString(), out var userId))
            user = store.UserById(userId);
        if (user == null)
            return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
        var access = NewToken();
        var refresh = NewToken();
        store.AccessTokens[access] = (user.Id, DateTime.UtcNow.AddSeconds(store.TokenLifetimeSec));
        store.RefreshTokens[refresh] = user.Id;
        store.Grants.Add(grant);
        // id_token is a random string like the other tokens, not a signed JWT as OpenID Connect
        // defines it, so a client that decodes it gets nothing.
        return Results.Json(new
        {
            access_token = access,
            refresh_token = refresh,
            id_token = NewToken(),
            expires_in = store.TokenLifetimeSec,
            token_type = "Bearer",
        });
    }
});

app.MapGet("/connect/userinfo", (HttpRequest request) =>
    Caller(request) is User u ? Results.Json(new { sub = u.Id, email = u.Email }) : Unauthorized());

// ---- entitlements discovery: the caller's organisations, their hubs and service accesses ----
app.MapGet("/evo/identity/v2/discovery", (HttpRequest request, string? service) =>
{
    if (Caller(request) is not User user) return Results.Json(new { error = "invalid_token" }, statusCode: 401);
    lock (store.Lock)
    {
        var orgs = store.Organizations.Where(o => user.Organizations.Contains(o.Id)).ToList();
        if (orgs.Count == 0)
            return Results.Json(new { error = $"{user.Email} has no organisation entitled to this service" }, statusCode: 403);
        var access = store.ServiceAccess
            .Where(a => user.Organizations.Contains(a.OrgId) && (service == null || a.Services.Contains(service))).ToList();
        var hubs = store.Hubs.Where(h => access.Any(a => a.HubCode == h.Code)).ToList();
        var services = access.SelectMany(a => a.Services).Distinct().Select(s => new { code = s, display_name = s });
        return Results.Json(new { discovery = new { hubs, organizations = orgs, services, service_access = access } });
    }
});

// ---- workspaces ----
// What 009's Workspace reads; labels and bounding box, which nothing reads back, are not kept.
object WorkspaceJson(Workspace w) => new { w.Id, w.Name, w.Description, w.DefaultCoordinateSystem };
IResult WorkspaceNotFound(Guid id) => Problem(404, "Workspace not found", $"Workspace {id} does not exist.");
Workspace? FindWorkspace(Guid org, Guid ws) => store.Workspaces.FirstOrDefault(w => w.Org == org && w.Id == ws);

app.MapGet("/workspace/health_check", () => Results.Json(new { version = "stand-in", status = "pass" }));

app.MapGet("/workspace/orgs/{org:guid}/workspaces", (HttpRequest request, Guid org, int? limit, int? offset) =>
{
    if (Caller(request) is not User user) return Unauthorized();
    lock (store.Lock)
    {
        var page = store.Workspaces.Where(w => w.Org == org && w.Roles.ContainsKey(user.Id))
            .Skip(offset ?? 0).Take(limit ?? 20).Select(WorkspaceJson).ToList();
        return Results.Json(new { results = page });
    }
});

app.MapPost("/workspace/orgs/{org:guid}/workspaces", (HttpRequest request, Guid org, [FromBody] JsonObject body) =>
{
    if (Caller(request) is not User user) return Unauthorized();
    var name = body["name"]?.GetValue<string>() ?? "";
    if (name.Trim().Length == 0)
        return Problem(422, "Validation error", "The workspace is not valid.",
            new() { ["invalid-params"] = new[] { new { name = "name", reason = "The name must not be empty." } } });
    lock (store.Lock)
    {
        if (store.Workspaces.Any(w => w.Org == org && w.Name == name))
            return Problem(409, "Workspace exists", $"A workspace named {name} already exists.");
        var ws = new Workspace
        {
            Id = Guid.NewGuid(), Org = org, Name = name,
            Description = body["description"]?.GetValue<string>() ?? "",
            DefaultCoordinateSystem = body["default_coordinate_system"]?.GetValue<string>() ?? "",
        };
        ws.Roles[user.Id] = "owner";
        store.Workspaces.Add(ws);
        return Results.Json(WorkspaceJson(ws), statusCode: 201);
    }
});

app.MapGet("/workspace/orgs/{org:guid}/workspaces/{ws:guid}", (HttpRequest request, Guid org, Guid ws) =>
{
    if (Caller(request) is null) return Unauthorized();
    lock (store.Lock)
        return FindWorkspace(org, ws) is Workspace w ? Results.Json(WorkspaceJson(w)) : WorkspaceNotFound(ws);
});

app.MapDelete("/workspace/orgs/{org:guid}/workspaces/{ws:guid}", (HttpRequest request, Guid org, Guid ws) =>
{
    if (Caller(request) is null) return Unauthorized();
    lock (store.Lock)
    {
        if (FindWorkspace(org, ws) is not Workspace w) return WorkspaceNotFound(ws);
        store.Workspaces.Remove(w);
        store.Objects.Remove((org, ws));
        return Results.NoContent();
    }
});

app.MapGet("/workspace/orgs/{org:guid}/workspaces/{ws:guid}/users", (HttpRequest request, Guid org, Guid ws) =>
{
    if (Caller(request) is null) return Unauthorized();
    var only = request.Query["filter[user_id]"].ToString();
    lock (store.Lock)
    {
        if (FindWorkspace(org, ws) is not Workspace w) return WorkspaceNotFound(ws);
        var results = w.Roles.Where(r => only.Length == 0 || r.Key == only).Select(r =>
        {
            var u = store.UserById(r.Key);
            return new { email = u?.Email ?? "", full_name = u?.Name ?? "", role = r.Value, user_id = r.Key };
        }).ToList();
        return Results.Json(new { results });
    }
});

app.MapPost("/workspace/orgs/{org:guid}/workspaces/{ws:guid}/users", (HttpRequest request, Guid org, Guid ws, [FromBody] JsonObject body) =>
{
    if (Caller(request) is null) return Unauthorized();
    var role = body["role"]?.GetValue<string>() ?? "";
    var userId = body["user_id"]?.GetValue<string>() ?? "";
    if (role is not ("owner" or "editor" or "viewer") || !Guid.TryParse(userId, out _))
        return Problem(422, "Validation error", "The role assignment is not valid.",
            new() { ["invalid-params"] = new[] { new { name = "role", reason = "Use owner, editor or viewer for a user id." } } });
    lock (store.Lock)
    {
        if (FindWorkspace(org, ws) is not Workspace w) return WorkspaceNotFound(ws);
        w.Roles[userId] = role;
        return Results.Json(new { role, user_id = userId }, statusCode: 201);
    }
});

// ---- geoscience objects ----
const string goose = "/geoscience-object/orgs/{org:guid}/workspaces/{ws:guid}";
string BaseUrl(HttpRequest r) => $"{r.Scheme}://{r.Host}";
// The sv query value signs nothing. The blob routes check neither it nor a bearer token, whereas
// blob storage validates a SAS before serving.
string BlobUrl(HttpRequest r, Guid org, Guid ws, string name) => $"{BaseUrl(r)}/blobs/{org}/{ws}/{Uri.EscapeDataString(name)}?sv=stand-in";
string NormalPath(string path) => "/" + path.TrimStart('/');
// Binary data is named by the "data" members of the object's JSON.
IEnumerable<string> DataNames(JsonNode? node) => node switch
{
    JsonObject o => o.SelectMany(kv => kv.Key == "data" && kv.Value is JsonValue v && v.TryGetValue<string>(out var s) ? [s] : DataNames(kv.Value)),
    JsonArray a => a.SelectMany(DataNames),
    _ => [],
};
object[] DataLinks(HttpRequest r, Guid org, Guid ws, JsonObject obj) => DataNames(obj).Distinct()
    .Select(n => (object)new { id = store.BlobId($"{org}/{ws}/{n}").ToString(), name = n, download_url = BlobUrl(r, org, ws, n) }).ToArray();
string DownloadUrl(HttpRequest r, Guid org, Guid ws, GeoObject o, ObjectVersion v) =>
    $"{BaseUrl(r)}/geoscience-object/orgs/{org}/workspaces/{ws}/objects/{o.Id}?version={v.VersionId}";
IResult ObjectNotFound(string what) => Problem(404, "Object not found", $"{what} does not exist.");

app.MapGet("/geoscience-object/health_check", () => Results.Json(new
{
    version = "stand-in", status = "pass",
    dependencies = new { data_storage = "pass", version_storage = "pass", mongo_object_storage = "pass" },
}));

IResult GetObject(HttpRequest r, Guid org, Guid ws, GeoObject? o, string what, string? version, bool? include_versions)
{
    if (FindWorkspace(org, ws) is null) return WorkspaceNotFound(ws);
    if (o == null) return ObjectNotFound(what);
    var v = version == null ? o.Versions[^1] : o.Versions.FirstOrDefault(x => x.VersionId == version);
    if (v == null) return ObjectNotFound($"Version {version} of {what}");
    var versions = include_versions == true
        ? o.Versions.AsEnumerable().Reverse().Select(x => new
        {
            version_id = x.VersionId, created_at = x.CreatedAt.ToString("O"), created_by = AuthorOf(x.CreatedBy),
            links = new { download = DownloadUrl(r, org, ws, o, x) }, etag = x.Etag,
        }).ToArray<object>()
        : [];
    return Results.Json(new
    {
        links = new { data = DataLinks(r, org, ws, v.Object), download = DownloadUrl(r, org, ws, o, v) },
        created_at = v.CreatedAt.ToString("O"), created_by = AuthorOf(v.CreatedBy), etag = v.Etag,
        object_id = o.Id.ToString(), object_path = o.Path, version_id = v.VersionId, versions,
        @object = v.Object,
    });
}

app.MapGet(goose + "/objects/{id:guid}", (HttpRequest r, Guid org, Guid ws, Guid id, string? version, bool? include_versions) =>
{
    if (Caller(r) is null) return Unauthorized();
    lock (store.Lock)
        return GetObject(r, org, ws, store.ObjectsOf(org, ws).FirstOrDefault(o => o.Id == id), $"Object {id}", version, include_versions);
});

app.MapGet(goose + "/objects/path/{**path}", (HttpRequest r, Guid org, Guid ws, string path, string? version, bool? include_versions) =>
{
    if (Caller(r) is null) return Unauthorized();
    lock (store.Lock)
        return GetObject(r, org, ws, store.ObjectsOf(org, ws).FirstOrDefault(o => o.Path == NormalPath(path)), $"Object {NormalPath(path)}", version, include_versions);
});

// A post to a free path creates an object; a post carrying the uuid of an existing object adds a
// version of it.
app.MapPost(goose + "/objects/path/{**path}", (HttpRequest r, Guid org, Guid ws, string path, [FromBody] JsonObject body) =>
{
    if (Caller(r) is not User user) return Unauthorized();
    if (body["schema"] is not JsonValue schema || !schema.TryGetValue<string>(out _))
        return Problem(400, "Invalid object", "The object has no schema.", new() { ["json_path"] = "$.schema", ["schema_path"] = Array.Empty<object>() });
    path = NormalPath(path);
    lock (store.Lock)
    {
        if (FindWorkspace(org, ws) is null) return WorkspaceNotFound(ws);
        var objects = store.ObjectsOf(org, ws);
        Guid? uuid = Guid.TryParse(body["uuid"]?.ToString(), out var u) ? u : null;
        var atPath = objects.FirstOrDefault(o => o.Path == path);
        if (atPath != null && atPath.Id != uuid)
            return Problem(409, "Object exists", $"An object already exists at {path}.",
                new() { ["existing_id"] = atPath.Id.ToString(), ["object_path"] = path });
        var target = objects.FirstOrDefault(o => o.Id == uuid);
        if (target == null) objects.Add(target = new GeoObject { Id = uuid ?? Guid.NewGuid(), Path = path });
        target.Path = path;
        body["uuid"] = target.Id.ToString();
        var v = new ObjectVersion(store.NextVersionId(), DateTime.UtcNow, user, body, Guid.NewGuid().ToString("N"));
        target.Versions.Add(v);
        return Results.Json(new
        {
            created_at = v.CreatedAt.ToString("O"), created_by = AuthorOf(user), etag = v.Etag,
            links = new { data = DataLinks(r, org, ws, body), download = DownloadUrl(r, org, ws, target, v) },
            object_id = target.Id.ToString(), version_id = v.VersionId, object_path = path,
        }, statusCode: 201);
    }
});

// The objects whose schema matches one of the schema_id filters (ImportModel sends one
// "ilike:*name*" per schema: case-insensitive, * for any run of characters), all without one.
bool SchemaMatches(string schema, string filter) => filter.StartsWith("ilike:")
    ? Regex.IsMatch(schema, "^" + string.Join(".*", filter["ilike:".Length..].Split('*').Select(Regex.Escape)) + "$", RegexOptions.IgnoreCase)
    : schema == filter;

app.MapGet(goose + "/objects", (HttpRequest r, Guid org, Guid ws, string[]? schema_id) =>
{
    if (Caller(r) is null) return Unauthorized();
    lock (store.Lock)
    {
        if (FindWorkspace(org, ws) is null) return WorkspaceNotFound(ws);
        var objects = store.ObjectsOf(org, ws)
            .Where(o => schema_id is not { Length: > 0 } || schema_id.Any(f => SchemaMatches(o.Versions[^1].Object["schema"]?.ToString() ?? "", f)))
            .Select(o =>
            {
                var first = o.Versions[0];
                var last = o.Versions[^1];
                var cut = o.Path.LastIndexOf('/') + 1;
                return new
                {
                    name = o.Path[cut..], created_at = first.CreatedAt.ToString("O"), created_by = AuthorOf(first.CreatedBy),
                    modified_at = last.CreatedAt.ToString("O"), modified_by = AuthorOf(last.CreatedBy), etag = last.Etag,
                    links = new { download = DownloadUrl(r, org, ws, o, last) }, object_id = o.Id.ToString(),
                    schema = last.Object["schema"]?.ToString() ?? "", version_id = last.VersionId, path = o.Path[..cut],
                };
            }).ToList();
        return Results.Json(new { links = new { next = (string?)null, prev = (string?)null }, objects });
    }
});

// The latest version id of each object asked for; unknown ids are left out.
app.MapMethods(goose + "/objects", ["PATCH"], (HttpRequest r, Guid org, Guid ws, [FromBody] Guid[] ids) =>
{
    if (Caller(r) is null) return Unauthorized();
    lock (store.Lock)
    {
        if (FindWorkspace(org, ws) is null) return WorkspaceNotFound(ws);
        return Results.Json(store.ObjectsOf(org, ws).Where(o => ids.Contains(o.Id))
            .Select(o => new { object_id = o.Id.ToString(), version_id = o.Versions[^1].VersionId }).ToList());
    }
});

app.MapPut(goose + "/data", (HttpRequest r, Guid org, Guid ws, [FromBody] JsonArray names) =>
{
    if (Caller(r) is null) return Unauthorized();
    lock (store.Lock)
    {
        if (FindWorkspace(org, ws) is null) return WorkspaceNotFound(ws);
        return Results.Json(names.Select(n => n?["name"]?.ToString() ?? "").Select(n => new
        {
            exists = store.Blobs.ContainsKey($"{org}/{ws}/{n}"), id = store.BlobId($"{org}/{ws}/{n}").ToString(), name = n,
            upload_url = BlobUrl(r, org, ws, n),
        }).ToList());
    }
});

// ---- blob storage (the upload and download URLs handed out above) ----
IResult BlobError(int status, string code) =>
    Results.Text($"<?xml version=\"1.0\" encoding=\"utf-8\"?><Error><Code>{code}</Code><Message>{code}</Message></Error>", "application/xml", Encoding.UTF8, status);

app.MapPut("/blobs/{org:guid}/{ws:guid}/{name}", async (HttpContext c, Guid org, Guid ws, string name) =>
{
    // Only a single-shot Put Blob with x-ms-blob-type BlockBlob is accepted. Any comp query, as
    // Put Block or Put Block List send, gets 400 here, while Azure Blob Storage accepts staged
    // block uploads.
    if (c.Request.Headers["x-ms-blob-type"] != "BlockBlob" || c.Request.Query.ContainsKey("comp"))
    {
        c.Response.Headers["x-ms-error-code"] = "UnsupportedHeader";
        return BlobError(400, "UnsupportedHeader");
    }
    using var buffer = new MemoryStream();
    await c.Request.Body.CopyToAsync(buffer);
    lock (store.Lock) store.Blobs[$"{org}/{ws}/{name}"] = buffer.ToArray();
    // This ETag is random and isn't kept, so it never matches the content-hash ETag that a later
    // download of the same blob returns. Azure returns the same ETag for both.
    c.Response.Headers.ETag = $"\"{Guid.NewGuid():N}\"";
    c.Response.Headers.LastModified = DateTime.UtcNow.ToString("R");
    c.Response.Headers["x-ms-request-server-encrypted"] = "false";
    return Results.StatusCode(201);
});

app.MapGet("/blobs/{org:guid}/{ws:guid}/{name}", async (HttpContext c, Guid org, Guid ws, string name) =>
{
    byte[]? data;
    lock (store.Lock) store.Blobs.TryGetValue($"{org}/{ws}/{name}", out data);
    if (data == null)
    {
        c.Response.Headers["x-ms-error-code"] = "BlobNotFound";
        await BlobError(404, "BlobNotFound").ExecuteAsync(c);
        return;
    }
    c.Response.Headers.ETag = $"\"{Convert.ToHexString(SHA256.HashData(data))[..16]}\"";
    // Last-Modified is the time of each request, not the upload time that Azure reports.
    c.Response.Headers.LastModified = DateTime.UtcNow.ToString("R");
    c.Response.Headers["x-ms-blob-type"] = "BlockBlob";
    c.Response.Headers.AcceptRanges = "bytes";
    c.Response.ContentType = "application/octet-stream";
    // BlobClient downloads in ranges ("x-ms-range: bytes=from-to"), learning the length from the
    // first answer's Content-Range.
    var range = c.Request.Headers["x-ms-range"].FirstOrDefault()?.Replace("bytes=", "").Split('-');
    // Only x-ms-range is read. A standard Range header, which Azure also honours, is ignored, and
    // the whole blob comes back with 200. For an empty blob, to is -1, so the length sent is 0.
    long from = 0, to = data.Length - 1;
    if (range != null && data.Length > 0)
    {
        from = long.Parse(range[0]);
        if (range.Length > 1 && range[1].Length > 0) to = Math.Min(long.Parse(range[1]), to);
        c.Response.StatusCode = 206;
        c.Response.Headers.ContentRange = $"bytes {from}-{to}/{data.Length}";
    }
    c.Response.ContentLength = to - from + 1;
    await c.Response.Body.WriteAsync(data.AsMemory((int)from, (int)(to - from + 1)));
});

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine($"Cloud-service stand-in listening on https://localhost:{httpsPort} and http://localhost:{httpPort}"));
app.Run();
