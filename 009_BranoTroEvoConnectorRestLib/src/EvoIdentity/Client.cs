/*
 * Resolves which hub serves a given instance, and also passes user-info and discovery calls
 * through to the identity and entitlement HTTP clients. GetHubData runs discovery and rejects a
 * response whose hub or service-access list is missing or empty. It then maps each hub code to its
 * URL and display name, logs every service access, and returns the first access for the requested
 * instance whose hub code has a URL. Every failure comes back as an Err result carrying a message
 * and an HTTP status, not as an exception.
 */
using System.Net;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.Resources;
using Microsoft.Extensions.Logging;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;

public record GetHubError(string statusMessage, HttpStatusCode statusCode);
public class HubData
{
    public string HubCode { get; set; }
    public Uri Url { get; set; }

    public HubData(string hubCode, Uri url)
    {
        HubCode = hubCode;
        Url = url;
    }
}
public class Client : IClient
{
    private EntitlementsHttpClient _entitlementHttpClient;
    private OAuthHttpClient _identityHttpClient;
    private EvoEnvironment _env;

    public Client(OAuthHttpClient identityHttpClient, EntitlementsHttpClient entitlementHttpClient, EvoEnvironment environment)
    {
        _identityHttpClient = identityHttpClient;
        _entitlementHttpClient = entitlementHttpClient;
        _env = environment;
    }

    public async Task<Result<UserInfo, string>> UserInfo(OAuthTokenManager tokenManager)
    {
        return await _identityHttpClient.UserInfoAsync(tokenManager);
    }

    public async Task<Result<Discovery, EntitlementError>> DiscoverInstances(OAuthTokenManager tokenManager, string service)
    {
        var result = await _entitlementHttpClient.DiscoveryAsync(tokenManager, service);
        if (result.IsOk())
            return new Result<Discovery, EntitlementError>.Ok(result.AsOk().Value);
        var err = result.AsErr().Value;
        // The entitlement error is mutated in place: the formatted message, built from the error's
        // own string form, replaces its StatusMessage while its status code is kept.
        var message = string.Format(ErrorMessages.ErrorDiscoverInstances, err);
        err.StatusMessage = message;
        return new Result<Discovery, EntitlementError>.Err(err);
    }

    /// <summary>
    /// Linear scan that returns the first access matching the instance id whose hub code is also in
    /// the map; a matching access with an unknown hub code is skipped and the scan goes on. Returns
    /// null if nothing qualifies.
    /// </summary>
    private HubData? GetInstanceHubData(Guid instanceId, List<ServiceAccess> instanceServiceAccesses, Dictionary<string, Uri> codeToUri)
    {
        foreach (var sa in instanceServiceAccesses)
        {
            if (sa.InstanceId == instanceId)
            {
                if (codeToUri.TryGetValue(sa.HubCode, out var value))
                    return new HubData(sa.HubCode, value);
            }
        }

        return null;
    }
    public async Task<Result<HubData, GetHubError>> GetHubData(OAuthTokenManager tokenManager, Guid instanceId, string service)
    {
        var discoverResult = await DiscoverInstances(tokenManager, service);
        // The upstream status code is passed through unchanged, with the upstream message wrapped
        // in a prefix.
        if (!discoverResult.IsOk())
            return new Result<HubData, GetHubError>.Err(new GetHubError($"The discovery service failed with the following error: {discoverResult.AsErr().Value.StatusMessage}",
                discoverResult.AsErr().Value.StatusCode));

        var discovery = discoverResult.AsOk().Value;

        // The null-conditional access means an Ok result carrying a null Discovery is reported
        // like missing data, as 406 NotAcceptable.
        var hubs = discovery?.Hubs;
        var serviceAccesses = discovery?.ServiceAccesses;
        if (hubs == null || hubs.Count == 0 || serviceAccesses == null || serviceAccesses.Count == 0)
        {
            return new Result<HubData, GetHubError>.Err(new GetHubError(
                $"The discovery service did not return all the necessary data to find the hub data.", HttpStatusCode.NotAcceptable));
        }

        var hubCodeToUrl = new Dictionary<string, Uri>();
        var hubCodeToName = new Dictionary<string, string>();
        foreach (var hub in hubs)
        {
            // TryAdd keeps the first hub seen for a code, so later hubs with a duplicate code are
            // silently ignored in both maps.
            hubCodeToUrl.TryAdd(hub.Code, hub.Url);
            hubCodeToName.TryAdd(hub.Code, hub.DisplayName);
        }

        var logger = Logging.Factory.CreateLogger<EvoIdentity.Client>();
        foreach (var sa in serviceAccesses)
        {
            // Only for logging; a service access whose hub code has no hub entry logs an empty
            // name.
            logger.LogInformation("hub name:   " + hubCodeToName.GetValueOrDefault(sa.HubCode, ""));
            logger.LogInformation("hub code:   " + sa.HubCode);
            logger.LogInformation($"hub instance id: {sa.InstanceId}");
        }

        var instanceHubData = GetInstanceHubData(instanceId, serviceAccesses, hubCodeToUrl);
        if (instanceHubData != null)
        {
            return new Result<HubData, GetHubError>.Ok(instanceHubData);
        }
        // Uses the same message and status as the empty-data case, so callers cannot tell
        // "instance not found" apart from "no hubs returned".
        return new Result<HubData, GetHubError>.Err(new GetHubError
        (
            $"The discovery service did not return all the necessary data to find the hub data.", HttpStatusCode.NotAcceptable
        ));
    }
}
