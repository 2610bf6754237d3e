/*
 * Plain settings classes for the Evo connection. They hold the client identity, UAT and non-UAT
 * host pairs, hub and workspace identifiers, upload batching numbers and optional HTTP timeouts.
 * Everything except the timeouts has a non-null default.
 */
namespace BranoTro.Evo.ConnectorRestLib;

public class ClientId
{
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// A new ClientId counts as UAT unless set otherwise.
    /// </summary>
    public bool IsUat { get; set; } = true;
}

public class Host
{
    public string Uat { get; set; } = string.Empty;
    public string NonUat { get; set; } = string.Empty;
}

public class EvoEnvironment
{
    public const string SettingsKey = "EvoEnvironment";

    public ClientId ClientId { get; set; } = new();
    public string InstanceId { get; set; } = string.Empty;
    public Host IdHost { get; set; } = new();
    public Host IdApiHost { get; set; } = new();
    public string Hub { get; set; } = string.Empty;
    public string HubUri { get; set; } = string.Empty;
    public string RedirectUriBcc { get; set; } = string.Empty;
    public string UserAgent { get; set; } = string.Empty;
    public string WorkspaceId { get; set; } = string.Empty;

    public int BinaryBlobs_RequestUploadUrls_MaxNumberPerRequest { get; set; } = 32;

    public int GetUploadUrlsRequestThreadCount { get; set; } = 8;

    public string PathToDumpEvoObjectJson { get; set; } = string.Empty;

    /// <summary>
    /// When this is null and no timeout is passed to EvoHttpClient's constructor, the client keeps
    /// HttpClient's own default timeout.
    /// </summary>
    public double? DefaultHttpRequestTimeoutSec { get; set; } = null;

    public double? GooseHttpRequestTimeoutSec { get; set; } = null;
}
