/*
 * Loads the Evo instances a user can reach, then the workspaces of each one, and returns both as
 * Result values instead of throwing. GetInstancesFromEvo must succeed first. It stores the sorted
 * instance list in _instances. GetWorkspacesFromEvo then reads that list, resolves each instance's
 * hub URL, lists its workspaces and adds one sorted list per instance. Both methods are explicit
 * interface members, so they are reached only through IInstanceAndWorkspaceModel.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel;

using Workspaces.V1;
using EvoIdentity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using EvoIdentity.V2;
using Microsoft.Extensions.Logging;
using Workspaces;
using Common;

/// <summary>
/// Model for instances and workspaces.
/// </summary>
public class InstanceAndWorkspaceModel(
    OAuthTokenManager tokenManager,
    IClient client,
    EntitlementsHttpClient entitlementsHttpClient,
    EvoEnvironment env)
    : IInstanceAndWorkspaceModel
{
    private readonly OAuthTokenManager _tokenManager = tokenManager;
    private readonly IClient _client = client;
    private readonly EntitlementsHttpClient _entitlementsHttpClient = entitlementsHttpClient;
    private readonly EvoEnvironment _env = env;
    /// <summary>
    /// Stays null until GetInstancesFromEvo succeeds, and GetWorkspacesFromEvo refuses to run while
    /// it is null.
    /// </summary>
    private List<Instance>? _instances;
    /// <summary>
    /// Entry i holds the workspaces of _instances[i].
    /// </summary>
    private List<List<Workspace>>? _workspaces;

    async Task<Result<List<List<Workspace>>, InstanceAndWorkspaceError>> IInstanceAndWorkspaceModel.GetWorkspacesFromEvo()
    {
        // Calling this before instances are loaded returns an error with status NoContent rather
        // than an empty list.
        if (_instances == null)
        {
            var error = new WorkspacesError { Kind = ServiceError.ErrorType.Other };
            return new Result<List<List<Workspace>>, InstanceAndWorkspaceError>.Err(
                new InstanceAndWorkspaceError(error.ToString(), HttpStatusCode.NoContent));
        }

        const string service = "evo";
        // This is reset on every call. If a later instance fails, the field keeps the lists
        // already added while the error is returned.
        _workspaces = [];

        // The client is disposed when the method returns, including the early error returns.
        using var evoHttpClient = new EvoHttpClient(_env);
        var workspaceClient = new WorkspacesClient(Logging.Factory.CreateLogger<WorkspacesClient>(), evoHttpClient);

        foreach (var instance in _instances)
        {
            // Hub data supplies the per-instance URL that the workspace listing request is sent
            // to.
            var hubDataResult = await _client.GetHubData(_tokenManager, instance.Uuid, service);
            if (hubDataResult.IsErr())
            {
                return new Result<List<List<Workspace>>, InstanceAndWorkspaceError>.Err(
                    new InstanceAndWorkspaceError(hubDataResult.AsErr().Value.statusMessage,
                        hubDataResult.AsErr().Value.statusCode));
            }

            var hubData = hubDataResult.AsOk().Value;

            const int pageSize = 100;
            var workspaceResult = await workspaceClient.ListPaginatedWorkspacesAsync(_tokenManager, hubData.Url,
                instance.Uuid, pageSize);

            if (workspaceResult.IsErr())
            {
                return new Result<List<List<Workspace>>, InstanceAndWorkspaceError>.Err(
                    new InstanceAndWorkspaceError(workspaceResult.AsErr().Value.Detail,
                        workspaceResult.AsErr().Value.StatusCode));
            }

            // The sort ignores case, so "alpha", "Beta", "gamma" keep that order instead of "Beta"
            // coming first.
            _workspaces.Add(workspaceResult.AsOk().Value
                .OrderBy(w => w.Name, StringComparer.OrdinalIgnoreCase).ToList());
        }

        return new Result<List<List<Workspace>>, InstanceAndWorkspaceError>.Ok(_workspaces);
    }

    async Task<Result<List<Instance>, InstanceAndWorkspaceError>> IInstanceAndWorkspaceModel.GetInstancesFromEvo()
    {
        const string service = "evo";
        var discoveryResult = await _client.DiscoverInstances(_tokenManager, service);
        if (discoveryResult.IsErr())
        {
            return new Result<List<Instance>, InstanceAndWorkspaceError>.Err(
                new InstanceAndWorkspaceError(discoveryResult.AsErr().Value.StatusMessage,
                    discoveryResult.AsErr().Value.StatusCode));
        }
        
        // A successful discovery can still carry null, and that case is also reported with
        // NoContent.
        if (discoveryResult.AsOk().Value == null)
        {
            return new Result<List<Instance>, InstanceAndWorkspaceError>.Err(
                new InstanceAndWorkspaceError("Discovery is null", HttpStatusCode.NoContent));
        }     
        
        // Instances are sorted by display name, ignoring case, and this order also fixes the order
        // of the workspace lists.
        _instances = discoveryResult.AsOk().Value.Instances.OrderBy(i => i.DisplayName, StringComparer.OrdinalIgnoreCase).ToList();

        return new Result<List<Instance>, InstanceAndWorkspaceError>.Ok(_instances);
    }
}
