/*
 * Builds relative URLs for the "geoscience-object" service and appends optional query strings to
 * some of them. Each public method fills in the organisation, workspace and object segments.
 * Methods that accept query parameters pass them to CreateQueryString with their own list of
 * allowed keys, so each endpoint gets only the keys it supports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1;

public static class Endpoints
{
    /// <summary>
    /// Prefix of every URL built here; each path starts with "/{_serviceName}/".
    /// </summary>
    static readonly string _serviceName = "geoscience-object";

    public static string HealthCheckRelativeUrl(List<KeyValuePair<string, object>>? queryParameters) 
    {
        // Keys not in this list are dropped without an error.
        var validQueryParameters = new[]{ "full", "check_dependencies" };

        var url = new StringBuilder($"/{_serviceName}/health_check");

        url.AppendFormat(CreateQueryString(queryParameters, validQueryParameters));

        return url.ToString();
    }

    public static string CreateObjectRelativeUrl(string instanceId, string workspaceId, string objectPath)
    {
        return $"/{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/objects/path/{objectPath}";
    }

    public static string ListVersionIdsRelativeUrl(string instanceId, string workspaceId)
    {
        return $"/{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/objects";
    }

    public static string UpdateObjectRelativeUrl(string instanceId, string workspaceId, string objectId)
    {
        return $"/{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/objects/{objectId}";
    }

    public static string PutDataRelativeUrl(string instanceId, string workspaceId)
    {
        return $"/{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/data";
    }

    public static string GetObjectRelativeUrl(string instanceId, string workspaceId, string objectId, List<KeyValuePair<string, object>>? queryParameters)
    {
        var validQueryParameters = new[]{ "version", "include_versions" };

        // A GUID-shaped objectId is addressed by id and anything else by path. For example,
        // "3f2504e0-4f89-11d3-9a0c-0305e82c3301" gives ".../objects/3f2504e0-...", while
        // "folder/a.json" gives ".../objects/path/folder/a.json".
        var isObjectIdAGuid = Guid.TryParse(objectId, out _);

        var url = new StringBuilder(isObjectIdAGuid ?
                $"/{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/objects/{objectId}" :
                $"/{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/objects/path/{objectId}");

        url.AppendFormat(CreateQueryString(queryParameters, validQueryParameters));

        return url.ToString();
    }

    public static string ListPathContentsRelativeUrl(string instanceId, string workspaceId, List<KeyValuePair<string, object>>? queryParameters)
    {
        // These are the filters accepted when listing a workspace's objects; the other endpoints
        // allow fewer keys.
        var validQueryParameters = new[] {"path", "limit", "offset", "author", "created_at", "object_name", "schema_id" };

        var url = new StringBuilder($"/{_serviceName}/orgs/{instanceId}/workspaces/{workspaceId}/objects");

        url.AppendFormat(CreateQueryString(queryParameters, validQueryParameters));

        return url.ToString();
    }

    private static string CreateQueryString(List<KeyValuePair<string, object>>? queryParameters, string[] validQueryParameters )
    {

        // Parsing an empty string gives an empty collection whose ToString renders "key=value&..."
        // with URL-encoded values.
        var parsedQueryParameters = HttpUtility.ParseQueryString(string.Empty);

        if (queryParameters is not null)
        {
            foreach (var qp in queryParameters)
            {
                // A key outside the allowed list, or a null value, is skipped without an error, so
                // a null or empty list yields "".
                if (validQueryParameters.Contains(qp.Key) && qp.Value is not null)
                {
                    // The check is on the exact runtime type, so string, int, bool and string[]
                    // are accepted; any other type reaching here, such as long, throws.
                    if (qp.Value.GetType() == typeof(string))
                    {
                        parsedQueryParameters.Add(qp.Key, (string)qp.Value);
                    }
                    else if (qp.Value.GetType() == typeof(int) || qp.Value.GetType() == typeof(bool))
                    {
                        // Lower-casing turns bool's "True" into "true"; for ints it changes
                        // nothing.
                        parsedQueryParameters.Add(qp.Key, qp.Value.ToString()?.ToLowerInvariant());
                    }
                    else if (qp.Value.GetType() == typeof(string[]))
                    {
                        var values = (string[])qp.Value;
                        for (var i = 0; i < values.Length; i++)
                        {
                            // An array expands to indexed keys. For example, ("schema_id",
                            // ["a","b"]) adds "schema_id[0]=a" and "schema_id[1]=b".
                            parsedQueryParameters.Add($"{qp.Key}[{i}]", values[i]);
                        }
                    }
                    else
                    {
                        throw new ArgumentException("One or more query parameters were invalid!");
                    }
                }
            }
        }

        var queryString = parsedQueryParameters.ToString();
        // The "?" is added only when at least one pair survived. For example,
        // [("limit",10),("bogus",1)] gives "?limit=10".
        return string.IsNullOrEmpty(queryString) ? "" : queryString.Insert(0, "?");
    }
}
