using System;

using BranoTro.EvoService.V1;

using EvoConnectorRestLib;
using BranoTro.EvoWrapper.Application.SchemaEncoding.Selection;

namespace BranoTro.Evo.Connector;

/// <summary>
/// Supported schema request function
/// </summary>
internal partial class EvoBlockModelRPCService
{
    /// <summary>
    /// Supported schema request function
    /// </summary>
    /// <param name="request"><see cref="SupportedSchemaRequest"/></param>
    /// <param name="context">Server context</param>
    /// <returns><see cref="SupportedSchemaReply"/></returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
    public override Task<SupportedSchemaReply>
        SupportedSchemaRequest(SupportedSchemaRequest request, Grpc.Core.ServerCallContext context)
    {
        // SchemaNames lists every enum member, and the request's schema filter is ignored.
        var response = new SupportedSchemaReply();
        // The names follow the generated C# enum members, for example DefineTriUid and Rp0510plus,
        // in declaration order.
        foreach (var r in Enum.GetValues<SupportedSchema>())
        {
            response.SchemaNames.Add(r.ToString());
        }
        return Task.FromResult(response);
    }
}
