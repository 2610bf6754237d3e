/*
 * Workspace error type that adds a title and per-field validation failures to the shared service
 * error.
 */
using System.Collections.Generic;
using BranoTro.Evo.ConnectorRestLib.Common;

namespace BranoTro.Evo.ConnectorRestLib.Workspaces.V1;

public class WorkspacesError : ServiceErrorException<WorkspacesError>
{
    public string Title { get; set; } = string.Empty;
    public List<InvalidParam> InvalidParams { get; set; } = [];
}
