/*
 * Holds the items that can be published to one instance and workspace, plus the user's selection.
 * It fills each candidate's last-published time and author from the geoscience-object service. To
 * do so it fetches hub data for the instance, then for each candidate requests the object at
 * "Path\Name.json" through a GooseClient. Candidate objects are updated in place. A failed hub
 * lookup is stored in Error rather than thrown. Publish only records the selection; no request is
 * made.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;


namespace BranoTro.Evo.ConnectorRestLib.UiModel;

/// <summary>
/// Concrete implementation of IPublishModel for publish logic.
/// </summary>
public class PublishModel : IPublishModel
{
    private readonly IClient _client;
    private readonly OAuthTokenManager _tokenManager;
    private readonly EntitlementsHttpClient _entitlementsHttpClient;
    private readonly EvoEnvironment _env;

    private readonly NameAndIdPair _instance;
    private readonly NameAndIdPair _workspace;

    private readonly string _publishingProject;

    /// <summary>
    /// Starts empty. Publish replaces it with the caller's list reference.
    /// </summary>
    private List<PublishCandidate> _selectedItems = new();
    private readonly List<PublishCandidate> _publishCandidates;

    private readonly ILogger<PublishModel> _logger;

    /// <summary>
    /// Set only when the hub data request fails. Nothing in this class resets it.
    /// </summary>
    private PublishError? _error;

    public PublishModel(IClient evoClient, OAuthTokenManager tokenManager, EntitlementsHttpClient entitlementsHttpClient, EvoEnvironment env,
        NameAndIdPair instance, NameAndIdPair workspace, string publishingProject, List<PublishCandidate> candidates)
    {
        _client = evoClient;
        _tokenManager = tokenManager;
        _entitlementsHttpClient = entitlementsHttpClient;
        _env = env;
        _instance = instance;
        _workspace = workspace;
        _publishingProject = publishingProject;
        // Copying the list keeps later additions or removals on the caller's list out of this
        // model, but the candidate objects are shared.
        _publishCandidates = new List<PublishCandidate>(candidates);

        _logger = Logging.Factory.CreateLogger<PublishModel>();
    }

    private async Task UpdateLastPublishedTimes_Impl(List<PublishCandidate> publishCandidates)
    {
        _logger.LogInformation("Trying to get last published times for publish candidates.");

        const string serviceCode = "evo";

        var result = await _client.GetHubData(_tokenManager, _instance.Id, serviceCode);
        // On failure the method returns before the loop, so Author values from an earlier run stay
        // as they were.
        if (result.IsErr())
        {
            _error = new PublishError
            (
                $"Getting hubdata has failed with: {result.AsErr().Value}",
                result.AsErr().Value.statusCode
            );
            _logger.LogError(_error.errorMessage);
            return;
        }

        var hubData = result.AsOk().Value;

        // The using declaration disposes the HTTP client when the method returns, after all
        // candidate lookups have finished.
        using var client = new EvoHttpClient(_env);

        // For using Goose API.
        var gooseClient = new GooseClient(Logging.Factory.CreateLogger<GooseClient>(), client, _env);

        foreach (var publishCandidate in publishCandidates)
        {
            // For example, Path "Survey" and Name "Grid" give "Survey\Grid.json".
            string objectPath = $"{publishCandidate.Path}\\{publishCandidate.Name}.json";

            // Clearing both fields first means a failed lookup leaves them empty instead of
            // keeping stale values.
            publishCandidate.LastPublished = "";
            publishCandidate.Author = "";

            var getObjectResult = await gooseClient.GetObjectAsync(_tokenManager, hubData.Url, _instance.Id,
                _workspace.Id, objectPath);
            if (getObjectResult.IsOk())
            {
                var obj = getObjectResult.AsOk().Value;
                // A successful result may still carry a null object, and then both fields get
                // their placeholder text.
                publishCandidate.LastPublished = obj?.CreatedAt ?? "Unknown";
                publishCandidate.Author = obj?.User?.Name ?? "Unknown Author";
            }
        }
    }

    /// <summary>
    /// Only LastPublished is cleared here. Author is cleared inside the loop of
    /// UpdateLastPublishedTimes_Impl, which the hub failure path skips.
    /// </summary>
    async Task IPublishModel.UpdateLastPublishedTimesAsync()
    {
        // Reset previous LastPublished for each candidate.
        foreach (var c in _publishCandidates)
            c.LastPublished = "";
        
        await UpdateLastPublishedTimes_Impl(_publishCandidates);
    }

    /// <summary>
    /// The passed candidate is updated directly. Its LastPublished is then copied to the first list
    /// entry with the same Name; Author is not copied, and if no name matches, the list is
    /// unchanged.
    /// </summary>
    async Task IPublishModel.UpdateLastPublishedTimeOfAsync(PublishCandidate candidateToUpdate)
    {
        var list = new List<PublishCandidate>();
        list.Add(candidateToUpdate);
        await UpdateLastPublishedTimes_Impl(list);

        // Find correct place for publishCandidate from the original list and update it accordingly.
        for (var i = 0; i < _publishCandidates.Count; i++)
        {
            if (candidateToUpdate.Name == _publishCandidates[i].Name)
            {
                _publishCandidates[i].LastPublished = candidateToUpdate.LastPublished;
                break;
            }
        }
    }

    public void Publish(List<PublishCandidate> selectedItems)
    {
        _selectedItems = selectedItems;
    }

    // Implement properties
    public List<PublishCandidate> PublishCandidates => _publishCandidates;
    public string PublishingProject => _publishingProject;
    public PublishError? Error => _error;
    public List<PublishCandidate> Selected => _selectedItems;
    public string InstanceName => _instance.Name;
    public string WorkspaceName => _workspace.Name;
}
