/*
 * Wraps the workspace service's HTTP endpoints. Each public method builds an HttpRequestMessage
 * from an Endpoints URL, logs it, sends it and turns the reply into a Result. Authenticated calls
 * go through the token manager's SendAsync with the shared IEvoHttpClient, while the health check
 * uses HealthCheckRequest directly. Success bodies are parsed with WorkspaceGenerationContext
 * metadata. Failure bodies pass through DeserializeError and then MakeWorkspaceErrorFromResponse,
 * which maps the status code to an error kind. Exceptions raised inside each try become Err values
 * through ServiceErrorException.Make instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib.Common;
using BranoTro.Evo.ConnectorRestLib.Common.V1;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using Microsoft.Extensions.Logging;


namespace BranoTro.Evo.ConnectorRestLib.Workspaces.V1;

/// <summary>
/// Holds only the injected logger and HTTP client. Each method takes the host URL and ids per call,
/// so an instance is not tied to one host or instance id.
/// </summary>
public class WorkspacesClient
{
    private readonly ILogger<WorkspacesClient> _logger;
    private readonly IEvoHttpClient _httpClient;

    public WorkspacesClient(ILogger<WorkspacesClient> logger, IEvoHttpClient httpClient)
    {
        _logger = logger;
        _httpClient = httpClient;
    }

    /// <summary>
    /// Unlike the other calls, this sends no token manager request. Its URL is built inside the
    /// try, so a failure while building it also becomes an Err.
    /// </summary>
    public async Task<Result<HealthCheck, WorkspacesError>> HealthCheckAsync(
        Uri hostUrl, bool fullFlag, bool checkDependenciesFlag)
    {
        try
        {
            _logger.LogInformation("HealthCheckAsync Started");
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Get,
                RequestUri = Endpoints.HealthCheckUrl(hostUrl, fullFlag, checkDependenciesFlag)
            };
            _logger.LogInformation($"HealthCheckAsync Request URL: {request.RequestUri}");
            var response = await HealthCheckRequest.SendAsync(_httpClient, request,  
                BasicHealthCheckSourceGenerationContext.Default.HealthCheck,  WorkspaceGenerationContext.Default.ErrorResponse);
            // The reply carries the status code alongside the result, so it is both logged and
            // handed to the error mapper when the result is Err.
            _logger.LogInformation($"HealthCheckAsync Response Code: {(int)response.statusCode} - {response.statusCode}");
            if (response.result.IsOk())
            {
                return new Result<HealthCheck, WorkspacesError>.Ok(response.result.AsOk().Value);
            }
            return MakeWorkspaceErrorFromResponse<HealthCheck>(response.result.AsErr().Value, response.statusCode);
        }
        catch (Exception e)
        {
            // Any exception becomes an Err here, including one thrown while building the URL,
            // sending or parsing.
            return ServiceErrorException<WorkspacesError>.Make<HealthCheck>(e);
        }
    }

    /// <summary>
    /// Returns a single page chosen by queryParameters; the pagination extension passes limit and
    /// offset. The request is built before the try, so an exception from
    /// Endpoints.ListWorkspacesUrl reaches the caller instead of becoming an Err.
    /// </summary>
    public async Task<Result<List<Workspace>, WorkspacesError>> ListWorkspacesAsync(
        IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId,
        List<KeyValuePair<string, object?>> queryParameters = default!)
    {
        _logger.LogInformation("ListWorkspacesAsync Started");
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Get,
            RequestUri = Endpoints.ListWorkspacesUrl(hostUrl, instanceId.ToString(), queryParameters)
        };
        _logger.LogInformation($"ListWorkspacesAsync Request URL: {request.RequestUri}");
        
        try
        {
            // Disposing the response at the end of scope also releases its content. The body is
            // read at most once, either here on success or by DeserializeError.
            using var response = await tokenManager.SendAsync(_httpClient, request, _logger);
            _logger.LogInformation($"ListWorkspacesAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
            // ContentLength is null when the server omits the header, and the logged size is then
            // blank.
            _logger.LogInformation($"ListWorkspacesAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");
            if (response.IsSuccessStatusCode)
            {
                await using var content = await response.Content.ReadAsStreamAsync();
                using var jsonDoc = await JsonDocument.ParseAsync(content);
                // Deserializing from the root element needs the JsonDocument to stay undisposed
                // until this line finishes. The using disposes it when the method returns.
                var workspaceResults = jsonDoc.RootElement.Deserialize<WorkspacesResults>(WorkspaceGenerationContext.Default.WorkspacesResults);
                if (workspaceResults != null)
                {
                    // A body that deserializes to null yields an empty list below, which the
                    // paginator treats as the last page.
                    return new Result<List<Workspace>, WorkspacesError>.Ok(workspaceResults.Workspaces);
                }
                return new Result<List<Workspace>, WorkspacesError>.Ok([]);
            }
            // Reached for any non-success status. The body is parsed only if it is JSON, then
            // mapped by status code.
            var errorResponse = await DeserializeError<List<Workspace>>(response);
            return MakeWorkspaceErrorFromResponse<List<Workspace>>(errorResponse, response.StatusCode);
        } catch (Exception e)
        {
            return ServiceErrorException<WorkspacesError>.Make<List<Workspace>>(e);
        }
    }

    /// <summary>
    /// userId is passed as a string whether or not it has a value; Endpoints.ListUserRolesUrl
    /// decides how an absent id shapes the URL.
    /// </summary>
    public async Task<Result<List<UserItem>,WorkspacesError>> ListUserRolesAsync(
        IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId,
        Guid? userId = default!)
    {
        _logger.LogInformation("ListUserRolesAsync Started");
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Get,
            RequestUri = Endpoints.ListUserRolesUrl(hostUrl,
                instanceId.ToString(), workspaceId.ToString(), userId.ToString())
        };
        _logger.LogInformation($"ListUserRolesAsync Request URL: {request.RequestUri}");

        try
        {
            using var response = await tokenManager.SendAsync(_httpClient, request, _logger);
            _logger.LogInformation($"ListUserRolesAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
            _logger.LogInformation($"ListUserRolesAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");
            if (response.IsSuccessStatusCode)
            {
                await using var content = await response.Content.ReadAsStreamAsync();
                using var jsonDoc = await JsonDocument.ParseAsync(content);
                var userRoleList = jsonDoc.RootElement.Deserialize<ListUserRoleResponse>(
                    WorkspaceGenerationContext.Default.ListUserRoleResponse);
                if (userRoleList != null)
                {
                    // Only the Results list is taken from the ListUserRoleResponse envelope. A
                    // null envelope gives an empty list on the next line.
                    return new Result<List<UserItem>, WorkspacesError>.Ok(userRoleList.Results);
                }
                return new Result<List<UserItem>, WorkspacesError>.Ok([]);
            }
            var errorResponse = await DeserializeError<List<UserItem>>(response);
            return MakeWorkspaceErrorFromResponse<List<UserItem>>(errorResponse, response.StatusCode);
        } catch (Exception e)
        {
            return ServiceErrorException<WorkspacesError>.Make<List<UserItem>>(e);
        }
    }

    /// <summary>
    /// The body is the request's own Serialize output, sent as UTF-8 JSON. It is attached before
    /// the try, so a serialization exception reaches the caller. On success, the created workspace
    /// is read from the response body.
    /// </summary>
    public async Task<Result<Workspace, WorkspacesError>> CreateWorkspaceAsync(
        IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, 
        CreateWorkspaceRequest requestedWorkspace)
    {
        _logger.LogInformation("CreateWorkspaceAsync Started");
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = Endpoints.CreateWorkspacesUrl(hostUrl, instanceId.ToString())
        };
        _logger.LogInformation($"CreateWorkspaceAsync Request URL: {request.RequestUri}");
        request.Content = new StringContent(
            requestedWorkspace.Serialize(), Encoding.UTF8, "application/json");

        try
        {
            using var response = await tokenManager.SendAsync(_httpClient, request, _logger);
            _logger.LogInformation($"CreateWorkspaceAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
            _logger.LogInformation($"CreateWorkspaceAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");
            if (response.IsSuccessStatusCode)
            {
                await using var content = await response.Content.ReadAsStreamAsync();
                using var jsonDoc = await JsonDocument.ParseAsync(content);
                return new Result<Workspace, WorkspacesError>.Ok(
                    jsonDoc.RootElement.Deserialize<Workspace>(WorkspaceGenerationContext.Default.Workspace));
            }
            var errorResponse = await DeserializeError<string>(response);
            return MakeWorkspaceErrorFromResponse<Workspace>(errorResponse, response.StatusCode);
        } catch (Exception e)
        {
            return ServiceErrorException<WorkspacesError>.Make<Workspace>(e);
        }
      }

    /// <summary>
    /// On success only the status code matters: the body is not read and a fixed confirmation
    /// string is returned.
    /// </summary>
    public async Task<Result<string, WorkspacesError>> DeleteWorkspaceAsync(
        IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, 
        Guid workspaceId)
    {
        _logger.LogInformation("DeleteWorkspaceAsync Started");
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Delete,
            RequestUri = Endpoints.DeleteWorkspaceUrl(hostUrl, instanceId.ToString(), workspaceId.ToString())
        };
        _logger.LogInformation($"DeleteWorkspaceAsync Request URL: {request.RequestUri}");
        
        try
        {
            using var response = await tokenManager.SendAsync(_httpClient, request, _logger);
            _logger.LogInformation($"DeleteWorkspaceAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
            _logger.LogInformation($"DeleteWorkspaceAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");
            if (response.IsSuccessStatusCode)
            {
                return new Result<string, WorkspacesError>.Ok("The workspace was deleted successfully!");
            }
            var errorResponse = await DeserializeError<string>(response);
            return MakeWorkspaceErrorFromResponse<string>(errorResponse, response.StatusCode);
        } catch (Exception e)
        {
            return ServiceErrorException<WorkspacesError>.Make<string>(e);
        }
      }

    /// <summary>
    /// AssignUserRoleAsync sends these names lower-cased (Editor becomes "editor"), so renaming a
    /// member changes the value sent to the service.
    /// </summary>
    public enum RoleType
    {
        Owner,
        Editor,
        Viewer
    }

    /// <summary>
    /// Posts a UserRole built from the lower-cased role and the user id string. The request body is
    /// serialized with JsonSerializer's default options, while the reply is parsed back into a
    /// UserRole through the source-generated context.
    /// </summary>
    public async Task<Result<UserRole,WorkspacesError>> AssignUserRoleAsync(
        IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId,
        RoleType roleType, Guid userId)
    {
        _logger.LogInformation("AssignUserRoleAsync Started");
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = Endpoints.UserRoleUrl(hostUrl, instanceId.ToString(), workspaceId.ToString())
        };
        _logger.LogInformation($"AssignUserRoleAsync Request URL: {request.RequestUri}");
        request.Content = new StringContent(
            JsonSerializer.Serialize(new UserRole(roleType.ToString().ToLower(), userId.ToString())), 
            Encoding.UTF8, "application/json");

        try
        {
            using var response = await tokenManager.SendAsync(_httpClient,request, _logger);
            _logger.LogInformation($"AssignUserRoleAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
            _logger.LogInformation($"AssignUserRoleAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");
            if (response.IsSuccessStatusCode)
            {
                await using var content = await response.Content.ReadAsStreamAsync();
                using var jsonDoc = await JsonDocument.ParseAsync(content);
                return new Result<UserRole, WorkspacesError>.Ok(
                    jsonDoc.RootElement.Deserialize<UserRole>(
                        WorkspaceGenerationContext.Default.UserRole));
            }
            var errorResponse = await DeserializeError<UserRole>(response);
            return MakeWorkspaceErrorFromResponse<UserRole>(errorResponse, response.StatusCode);
        } catch (Exception e)
        {
            return ServiceErrorException<WorkspacesError>.Make<UserRole>(e);
        }
    }

    /// <summary>
    /// Follows the same flow as CreateWorkspaceAsync, but uses GET with no body. A 404 maps to a
    /// NotFound error that carries the service's title and detail.
    /// </summary>
    public async Task<Result<Workspace,WorkspacesError>> GetWorkspaceAsync(
        IOAuthTokenManager tokenManager, Uri hostUrl, Guid instanceId, Guid workspaceId)
    {
        _logger.LogInformation("GetWorkspaceAsync Started");
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Get,
            RequestUri = Endpoints.GetWorkspaceUrl(
                hostUrl, instanceId.ToString(), workspaceId.ToString())
        };
        _logger.LogInformation($"GetWorkspaceAsync Request URL: {request.RequestUri}");
        
        try
        {
            using var response = await tokenManager.SendAsync(_httpClient, request, _logger);
            _logger.LogInformation($"GetWorkspaceAsync Response Code: {(int)response.StatusCode} - {response.StatusCode}");
            _logger.LogInformation($"GetWorkspaceAsync Response Content Size: {response.Content.Headers.ContentLength} bytes");
            if (response.IsSuccessStatusCode)
            {
                await using var content = await response.Content.ReadAsStreamAsync();
                using var jsonDoc = await JsonDocument.ParseAsync(content);
                return new Result<Workspace, WorkspacesError>.Ok(
                    jsonDoc.RootElement.Deserialize<Workspace>(
                        WorkspaceGenerationContext.Default.Workspace));
            }
            var errorResponse = await DeserializeError<string>(response);
            return MakeWorkspaceErrorFromResponse<Workspace>(errorResponse, response.StatusCode);
        } catch (Exception e)
        {
            return ServiceErrorException<WorkspacesError>.Make<Workspace>(e);
        }
    }

    /// <summary>
    /// Reads the body only when the media type is exactly application/json. Any other type, such as
    /// application/problem+json or a missing Content-Type header, returns null.
    /// </summary>
    private static async Task<ErrorResponse?> DeserializeError<T>(HttpResponseMessage httpResponse)
    {
        ErrorResponse? error = null;
        if (httpResponse.Content.Headers.ContentType?.MediaType == "application/json")
        { 
            await using var content = await httpResponse.Content.ReadAsStreamAsync();
            using var jsonDoc = await JsonDocument.ParseAsync(content);
            error = jsonDoc.RootElement.Deserialize<ErrorResponse>(WorkspaceGenerationContext.Default.ErrorResponse);
        }
        return error;   
    }

    /// <summary>
    /// Maps a parsed error body and a status code to a WorkspacesError. Only 422, 404, 409 and 401
    /// get specific kinds. Every other status becomes Other, with the status code but no title or
    /// detail.
    /// </summary>
    private static Result<T, WorkspacesError>.Err MakeWorkspaceErrorFromResponse<T>(
        ErrorResponse? response, HttpStatusCode statusCode)
    {
        if (response == null)
        {
            // A missing or non-JSON error body yields Other with no status code, title or detail
            // set.
            return new Result<T, WorkspacesError>.Err(new WorkspacesError {Kind = ServiceError.ErrorType.Other});
        }
        switch (statusCode)
        {
            case HttpStatusCode.UnprocessableEntity:
                // First throws if the body has no invalid-params extension, and EnumerateArray
                // throws if that value is not an array. Every caller runs this inside its try, so
                // either case ends as the ServiceErrorException.Make result rather than a
                // validation error.
                var invalidParamsList = response.Extension
                    .First(kvp => kvp.Key == "invalid-params").Value.EnumerateArray();
                return new Result<T, WorkspacesError>.Err(new WorkspacesError
                    {Kind = ServiceError.ErrorType.ValidationError, 
                        StatusCode = statusCode, Title = response.Title,
                        InvalidParams = invalidParamsList.Select(x =>
                            x.Deserialize<InvalidParam>(WorkspaceGenerationContext.Default.InvalidParam))
                            .ToList(),
                    });
            case HttpStatusCode.NotFound:
                return new Result<T, WorkspacesError>.Err(new WorkspacesError
                {
                    Kind = ServiceError.ErrorType.NotFound,
                    StatusCode = statusCode,
                    Title = response.Title,
                    Detail = response.Detail,
                });
            case HttpStatusCode.Conflict:
                return new Result<T, WorkspacesError>.Err(new WorkspacesError
                {
                    Kind = ServiceError.ErrorType.Conflict,
                    StatusCode = statusCode,
                    Title = response.Title,
                    Detail = response.Detail,
                });
            case HttpStatusCode.Unauthorized:
                return new Result<T, WorkspacesError>.Err(new WorkspacesError
                {
                    Kind = ServiceError.ErrorType.Unauthorized,
                    StatusCode = statusCode,
                    Title = response.Title,
                    Detail = response.Detail,
                });
            default:
                return new Result<T, WorkspacesError>.Err(new WorkspacesError
                {
                    Kind = ServiceError.ErrorType.Other,
                    StatusCode = statusCode,
                });
        }
    }
}
