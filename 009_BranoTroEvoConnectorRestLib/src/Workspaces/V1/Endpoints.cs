/*
 * Builds the request URIs for the v1 workspace service by resolving paths under the "workspace"
 * prefix against a caller-supplied host URI. Most builders only interpolate instance, workspace
 * and user ids into the path. ListWorkspacesUrl also runs caller query parameters through
 * CreateQueryString, which keeps whitelisted keys and encodes their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BranoTro.Evo.Utilities;
using System.Web;

namespace BranoTro.Evo.ConnectorRestLib.Workspaces.V1;

public static class Endpoints
{
  private static readonly string _serviceName = "workspace";

  public static Uri HealthCheckUrl(Uri hostUrl, bool fullFlag, bool checkDependenciesFlag) => new(hostUrl, $"{_serviceName}/health_check?full={fullFlag.ToStringLowerInvariant()}&check_dependencies={checkDependenciesFlag.ToStringLowerInvariant()}");

  public static Uri ListWorkspacesUrl(Uri hostUrl, string instanceId, List<KeyValuePair<string, object>>? queryParameters) {
    var validQueryParameters = new[] { "limit", "offset", "sort", "filter[user_id]", "filter[created_by]", "filter[name]" };
    var endpoint = new StringBuilder($"{_serviceName}/orgs/{instanceId}/workspaces" + CreateQueryString(queryParameters, validQueryParameters));
    return new Uri(hostUrl, endpoint.ToString());
  }


  public static Uri ListUserRolesUrl(Uri hostUrl, string instanceId, string workspaceId, string? userId = null)
  {
    var endpoint = new StringBuilder($"{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/users");
    // The user filter is added only for a non-empty id.
    if (!string.IsNullOrEmpty(userId))
    {
      endpoint.AppendFormat("?filter[user_id]=" + userId);
    }
    return new Uri(hostUrl, endpoint.ToString());
  }

  public static Uri CreateWorkspacesUrl(Uri hostUrl, string instanceId) => new(hostUrl, _serviceName+"/orgs/" + instanceId + "/workspaces");
  public static Uri DeleteWorkspaceUrl(Uri hostUrl, string instanceId, string workspaceId) => new(hostUrl, $"{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}");
  public static Uri GetWorkspaceUrl(Uri hostUrl, string instanceId, string workspaceId) => new(hostUrl, $"{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}");
  /// <summary>
  /// Keys outside the whitelist and null values are skipped. The remaining values are matched by
  /// exact runtime type: strings are added as is, an int or bool goes through lowered ToString
  /// (true gives "true"), and a string array becomes indexed keys, so sort = {"a","b"} yields
  /// sort[0]=a and sort[1]=b. Any other type, such as long, throws ArgumentException. An empty
  /// result returns "" rather than a bare "?".
  /// </summary>
  private static string CreateQueryString(List<KeyValuePair<string, object>>? queryParameters, string[] validQueryParameters)
  {
    var queryKVPairs = HttpUtility.ParseQueryString(string.Empty);
    if (queryParameters != null)
    {
      foreach (var queryParameter in queryParameters)
      {
        if (validQueryParameters.Contains(queryParameter.Key) && queryParameter.Value != null)
        {
          if (queryParameter.Value.GetType() == typeof(string))
          {
            queryKVPairs.Add(queryParameter.Key, (string)queryParameter.Value);
          }
          else if (queryParameter.Value.GetType() == typeof(int) || queryParameter.Value.GetType() == typeof(bool))
          {
            queryKVPairs.Add(queryParameter.Key, queryParameter.Value.ToString()?.ToLowerInvariant());
          }
          else if (queryParameter.Value.GetType() == typeof(string[]))
          {
            var values = (string[])queryParameter.Value;
            for (int i = 0; i < values.Length; i++)
            {
              queryKVPairs.Add($"{queryParameter.Key}[{i}]", values[i]);
            }
          }
          else
          {
            throw new ArgumentException("One or more query parameters were invalid!");
          }
        }
      }
    }

    var queryString = queryKVPairs.ToString();

    return !string.IsNullOrEmpty(queryString) ? queryString.Insert(0, "?") : "";
  }


  /// <summary>
  /// Same path as ListUserRolesUrl, with no user filter.
  /// </summary>
  public static Uri UserRoleUrl(Uri hubUrl, string instanceId, string workspaceId) => new(hubUrl, $"{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/users");
}
