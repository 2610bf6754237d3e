/*
 * Collects every workspace of an instance by calling ListWorkspacesAsync page by page. After each
 * page it moves the offset forward by that page's size, and it stops when a page comes back
 * shorter than the page size. The first failed page ends the loop and its error is returned, which
 * throws away any pages already fetched.
 */
using System;
using BranoTro.Evo.ConnectorRestLib.Common;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks; 


namespace BranoTro.Evo.ConnectorRestLib.Workspaces.V1;

public static class WorkspacePaginationExtensions
{
    /// <summary>
    /// Used as the default page size, as the fallback for values below 1, and as the cap for larger
    /// values.
    /// </summary>
    private const int UpperLimitPerPage = 100;
    
    public static async Task<Result<List<Workspace>, WorkspacesError>?> ListPaginatedWorkspacesAsync(
        this WorkspacesClient workspacesClient, IOAuthTokenManager tokenManager, Uri hostUrl, 
        Guid instanceId, int limitPerPage = UpperLimitPerPage)
    {

        // Sizes outside 1 to 100 fall back to the maximum, so 0 and 250 both become 100.
        if (limitPerPage < 1 || limitPerPage > UpperLimitPerPage)
        {
            limitPerPage = UpperLimitPerPage;
        }
        var workspaceOffset = 0;
        var hasReachedLastPage = false;
        var totalWorkspacesList = new List<Workspace>();
        while (!hasReachedLastPage)
        {
            var queryParameters = new List<KeyValuePair<string, object?>>() 
                                        {new("limit", limitPerPage), new("offset", workspaceOffset)};
            var workspaceResult =  await workspacesClient.ListWorkspacesAsync(
                tokenManager, hostUrl, instanceId, queryParameters);
            if (workspaceResult.IsErr()) return workspaceResult.AsErr();
            var workspaceList = workspaceResult.AsOk().Value;
            totalWorkspacesList.AddRange(workspaceList);
            workspaceOffset += workspaceList.Count();
            // A short page ends the loop. With 237 workspaces and size 100, pages of 100, 100 and
            // 37 arrive at offsets 0, 100 and 200. If a page is exactly full, one more request is
            // made, and an empty reply ends the loop.
            if (workspaceList.Count() < limitPerPage)
            {
                hasReachedLastPage = true;
            }
        }
        return new Result<List<Workspace>, WorkspacesError>.Ok(totalWorkspacesList);
    }
} 
