/*
 * Lists geoscience objects in one workspace that match given schemas, and fetches one object's
 * version history, turning every failure into an ImportError inside a Result instead of throwing.
 * Both operations first run SetupGoose, which reads the hub data for the instance and builds a
 * fresh GooseClient. The hub URL, token manager, instance id and workspace id then go into each
 * Goose call. A null payload from a call becomes an error with status NoContent, so callers only
 * ever get non-null values in the Ok case.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel;

using System.Threading.Tasks;
using System.Net;
using System.Collections.Generic;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;

public class ImportModel : IImportModel
{
  private readonly OAuthTokenManager _tokenManager;
  private readonly IClient _client;
  private readonly EntitlementsHttpClient _entitlementsHttpClient;
  private readonly EvoEnvironment _env;
  /// <summary>
  /// These two ids, set once in the constructor, scope every hub and content request this model
  /// makes.
  /// </summary>
  private readonly Guid _instanceId;
  private readonly Guid _workspaceId;

  public ImportModel(
    OAuthTokenManager tokenManager,
    IClient client, 
    EntitlementsHttpClient entitlementsHttpClient, 
    EvoEnvironment env, 
    Guid instanceId, 
    Guid workspaceId)
  {
    _tokenManager = tokenManager;
    _client = client;
    _entitlementsHttpClient = entitlementsHttpClient;
    _env = env;
    _instanceId = instanceId;
    _workspaceId = workspaceId;
  }

  /// <summary>
  /// Shared first step of both interface methods; the tuple it returns is deconstructed by callers
  /// into the hub data, whose Url addresses later requests, and the client that sends them.
  /// </summary>
  private async Task<Result<Tuple<EvoIdentity.HubData, GooseClient>, ImportError>> SetupGoose(){
    string hubCode = "evo"; 

    var getHubDataResult = await _client.GetHubData(_tokenManager, _instanceId, hubCode);
    // A failed hub lookup keeps the original status code, with its status message appended to the
    // text.
    if(getHubDataResult.IsErr())
    {
      return new Result<Tuple<EvoIdentity.HubData, GooseClient>, ImportError>.Err(
        new ImportError(
          "An error occurred when getting the hub data: " + getHubDataResult.AsErr().Value.statusMessage,
          getHubDataResult.AsErr().Value.statusCode)
      );
    }
    var hubData = getHubDataResult.AsOk().Value;

    // Guards the Ok case so later code can read hubData.Url without a null check.
    if (hubData == null)
    {
      return new Result<Tuple<EvoIdentity.HubData, GooseClient>, ImportError>.Err(
          new ImportError(
              "hub data is empty", System.Net.HttpStatusCode.NoContent));
    }

    // New clients are built on each call, so nothing is cached or shared between requests.
    EvoHttpClient evoHttpClient = new(_env);
    var gooseClient = new GooseClient(Logging.Factory.CreateLogger<GooseClient>(), evoHttpClient, _env);
    return new Result<Tuple<EvoIdentity.HubData, GooseClient>, ImportError>.Ok(
        new (hubData, gooseClient));
  }

  /// <summary>
  /// Explicit interface implementation, so it is reachable only through an IImportModel reference.
  /// </summary>
  async Task<Result<List<ImportData>, ImportError>> IImportModel.GetImportableItemsFromEvo(List<string> supportedSchemas)
  {

    var setupgoose = await SetupGoose();
    if(!setupgoose.IsOk())
    {
      return new Result<List<ImportData>, ImportError>.Err(setupgoose.AsErr().Value);
    }
    var (hubData, gooseClient) = setupgoose.AsOk().Value;
    

    // A list rather than a dictionary, so the key "schema_id" can repeat, once per schema. For
    // example, "pointset" becomes "ilike:*pointset*". An empty schema list sends no filters.
    var filters = new List<KeyValuePair<string, object>>();
    foreach (var schema in supportedSchemas)
    {
      filters.Add(new KeyValuePair<string, object>("schema_id", $"ilike:*{schema}*"));
    }

    var getContentListingResult = await gooseClient.ContentListingAsync(_tokenManager, hubData.Url, _instanceId, _workspaceId, filters);
    if (getContentListingResult.IsErr())
    {
      return new Result<List<ImportData>, ImportError>.Err(
          new ImportError(
              $"ImportModel: An error occurred when getting the content listing: {getContentListingResult.AsErr().Value}",
              getContentListingResult.AsErr().Value.StatusCode));
    }

    var contentListing = getContentListingResult.AsOk().Value;
    if (contentListing == null)
    {
      return new Result<List<ImportData>, ImportError>.Err(new ImportError("ImportModel: Content listing is null", HttpStatusCode.NoContent));
    }
    
    // Objects without an ObjectId are dropped because ImportData.Id is what GetPreviousVersionIds
    // later needs. Path maps to DataLocation, VersionId to Version, and ModifiedAt to
    // LastPublished.
    return new Result<List<ImportData>, ImportError>.Ok(
      contentListing.Objects
        .Where(data => data.ObjectId != null) // Filter out objects with null ObjectId
        .Select(data => new ImportData(data.Path, data.Name, data.Schema, data.VersionId, data.ModifiedAt, data.ObjectId))
        .ToList()
    );
  }
  
  async Task<Result<GeoscienceObjectVersion[], ImportError>> IImportModel.GetPreviousVersionIds(string objectId)
  {
    var setupgoose = await SetupGoose();
    if(!setupgoose.IsOk())
    {
      return new Result<GeoscienceObjectVersion[], ImportError>.Err(setupgoose.AsErr().Value);
    }
    var (hubData, gooseClient) = setupgoose.AsOk().Value;
    
    // Asks the object endpoint to include the version list in its response.
    var filters = new List<KeyValuePair<string, object>>
    {
        new KeyValuePair<string, object>("include_versions", true)
    };

    var getObjectResult = await gooseClient.GetObjectAsync(_tokenManager, hubData.Url, _instanceId, _workspaceId, objectId, filters);
    if (getObjectResult.IsErr())
    {
      return new Result<GeoscienceObjectVersion[], ImportError>.Err(
          new ImportError("ImportModel: An error occurred when getting geoscience object: " + getObjectResult.AsErr().Value.Detail,
                          getObjectResult.AsErr().Value.StatusCode));
    }

    var geoscienceObject = getObjectResult.AsOk().Value;
    if (geoscienceObject == null)
    {
      return new Result<GeoscienceObjectVersion[], ImportError>.Err(
          new ImportError("ImportModel: GeoscienceObject is null", HttpStatusCode.NoContent));
    }

    var previousVersionsIds = geoscienceObject.Versions;
    
    // A missing version list becomes an empty array, so Ok never carries null.
    return new Result<GeoscienceObjectVersion[], ImportError>.Ok(previousVersionsIds ?? Array.Empty<GeoscienceObjectVersion>());
  }
}
