// Part of the cloud-service stand-in: what it has been set up with and sent, held in memory.
using System.Text.Json.Nodes;

namespace CloudService;

public record User(string Id, string Email, string Name, List<Guid> Organizations);
public record Hub(string Code, string DisplayName, string Url);
public record Org(Guid Id, string DisplayName);
public record ServiceAccess(string HubCode, Guid OrgId, List<string> Services);

/// <summary>
/// Body of POST /admin/setup and of the --Setup file. Users, hubs, organisations and service
/// accesses are added or replaced by id; the first user listed is the one who signs in.
/// </summary>
public class Setup
{
    public List<User> Users { get; set; } = [];
    public List<Hub> Hubs { get; set; } = [];
    public List<Org> Organizations { get; set; } = [];
    public List<ServiceAccess> ServiceAccess { get; set; } = [];
    public int? TokenLifetimeSec { get; set; }
}

public record AuthCode(string Challenge, string ClientId, string RedirectUri, User User);

public class Workspace
{
    public Guid Id { get; init; }
    public Guid Org { get; init; }
    public required string Name { get; init; }
    public string Description { get; init; } = "";
    public string DefaultCoordinateSystem { get; init; } = "";
    public Dictionary<string, string> Roles { get; } = [];
}

public record ObjectVersion(string VersionId, DateTime CreatedAt, User CreatedBy, JsonObject Object, string Etag);

public class GeoObject
{
    public Guid Id { get; init; }
    public required string Path { get; set; }
    public List<ObjectVersion> Versions { get; } = [];
}

public class Store
{
    public readonly object Lock = new();
    public List<User> Users { get; } = [];
    public List<Hub> Hubs { get; } = [];
    public List<Org> Organizations { get; } = [];
    public List<ServiceAccess> ServiceAccess { get; } = [];
    public int TokenLifetimeSec { get; set; } = 3600;
    public User? SignInUser { get; set; }
    public Dictionary<string, AuthCode> Codes { get; } = [];
    public Dictionary<string, (string UserId, DateTime Expires)> AccessTokens { get; } = [];
    public Dictionary<string, string> RefreshTokens { get; } = [];
    /// <summary>Grant types of the tokens issued, in order (GET /admin/grants).</summary>
    public List<string> Grants { get; } = [];
    public List<Workspace> Workspaces { get; } = [];
    /// <summary>Objects by (organisation, workspace).</summary>
    public Dictionary<(Guid, Guid), List<GeoObject>> Objects { get; } = [];
    /// <summary>Blob bytes by "org/workspace/name".</summary>
    public Dictionary<string, byte[]> Blobs { get; } = [];
    public Dictionary<string, Guid> BlobIds { get; } = [];
    private long _lastVersion;

    public void Apply(Setup setup)
    {
        lock (Lock)
        {
            Upsert(Users, setup.Users, u => u.Id);
            Upsert(Hubs, setup.Hubs, h => h.Code);
            Upsert(Organizations, setup.Organizations, o => o.Id);
            foreach (var access in setup.ServiceAccess)
            {
                ServiceAccess.RemoveAll(a => a.HubCode == access.HubCode && a.OrgId == access.OrgId);
                ServiceAccess.Add(access);
            }
            if (setup.TokenLifetimeSec is int lifetime) TokenLifetimeSec = lifetime;
            if (setup.Users.Count > 0) SignInUser = Users.First(u => u.Id == setup.Users[0].Id);
        }
    }

    private static void Upsert<T, TKey>(List<T> list, List<T> items, Func<T, TKey> key)
    {
        foreach (var item in items)
        {
            list.RemoveAll(x => EqualityComparer<TKey>.Default.Equals(key(x), key(item)));
            list.Add(item);
        }
    }

    public User? UserById(string id) => Users.FirstOrDefault(u => u.Id == id);

    /// <summary>Version ids only grow, so the newest version has the largest. Called under Lock.</summary>
    public string NextVersionId()
    {
        _lastVersion = Math.Max(DateTime.UtcNow.Ticks, _lastVersion + 1);
        return _lastVersion.ToString();
    }

    public List<GeoObject> ObjectsOf(Guid org, Guid ws)
    {
        if (!Objects.TryGetValue((org, ws), out var list)) Objects[(org, ws)] = list = [];
        return list;
    }

    public Guid BlobId(string key)
    {
        if (!BlobIds.TryGetValue(key, out var id)) BlobIds[key] = id = Guid.NewGuid();
        return id;
    }
}
