/*
 * Exposes the model that fetches Evo instances and workspaces, with either call failing with
 * InstanceAndWorkspaceError.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.Workspaces.V1;

namespace BranoTro.Evo.ConnectorRestLib.UiModel
{
    public interface IInstanceAndWorkspaceModel
    {
        Task<Result<List<Instance>, InstanceAndWorkspaceError>> GetInstancesFromEvo();
        /// <summary>
        /// Workspaces come back as a list of lists rather than one flat list.
        /// </summary>
        Task<Result<List<List<Workspace>>, InstanceAndWorkspaceError>> GetWorkspacesFromEvo();
    }
}
