/*
 * Answers a gRPC call for the geological sections of an Evo geology model by fetching the model
 * named in the request path and returning one path per usable section. Work is done only when the
 * authentication service holds a non-empty token, and the same service configures the EvoManager
 * whose Config drives the endpoint call. The reply echoes the caller's workspace and subscriber
 * key and carries the GUI-controlled next sections index.
 */
using Microsoft.Extensions.Logging;
using Google.Protobuf;

using Grpc.Core;
using System.Text.Json;
using System.Text.Json.Serialization;

using BranoTro.Evo.Extensions;
using BranoTro.EvoWrapper.Shared;
using BranoTro.EvoWrapper.Application;
using BranoTro.EvoWrapper.Application.SchemaEncoding.Selection;

using EvoConnectorRestLib;

using branotro.evo.connector.service.geology;
using BranoTro.EvoService.V1;

namespace BranoTro.Evo.Connector;

/// <summary>
/// Evo Geological Section import RPC
/// </summary>
internal partial class EvoBlockModelRPCService
{ 
    /// <summary>
    /// Import Geological Sections read from Bentley EVO
    /// </summary>
    /// <param name="request"><see cref="ImportGeologicalSectionsRequest"/></param>
    /// <param name="context"><see cref="ServerCallContext"/></param>
    /// <returns><see cref="ImportGeologicalSectionsReply"/></returns>
    public override async Task<ImportGeologicalSectionsReply> ImportGeologicalSections(ImportGeologicalSectionsRequest request, ServerCallContext context)
    {
        if (!string.IsNullOrEmpty(_authenticationService.Token))
        {
            var manager = new EvoManager(_authenticationService);
            var replyRoot = new EvoGeologyModelEndpoint(manager.Config).GetById(request.Path, request.ReplyInfo.WorkspaceId);
            // The root id is the text before the first slash: for a path "abc/def" it is "abc",
            // and a path with no slash yields the whole path.
            var rootId = request.Path.Split('/').First();
            var reply = new GeologicalSections
            {
                BlockModelUuid = request.Path
            };
            // The root path always comes first, so the list has at least one entry even when the
            // model has no sections.
            reply.SectionsPath.Add(new Section { Path = rootId });
            foreach (var section in replyRoot.jArray("sections"))
            {
                var title = section.DropSquote("title");
                // A section is listed only when both its title and uuid are non-empty after
                // DropSquote; a section with a uuid but no title is left out.
                if (!string.IsNullOrEmpty(title))
                {
                    var uuid = section.DropSquote("uuid");
                    if (!string.IsNullOrEmpty(uuid))
                    {
                        reply.SectionsPath.Add(new Section { Path = $"{rootId}/{uuid}" });
                    }
                }
            }
            return new ImportGeologicalSectionsReply
            {
                ReplyInfo = new GenericReply
                {
                    WorkspaceId = request.ReplyInfo.WorkspaceId,
                    SubscriberKey = request.ReplyInfo.SubscriberKey,
                    ExecutionDateTime = TimeExtensions.NowUnixMilliseconds()
                },
                GeologicalSections = reply,
                ImportedGeologicalSectionsIndex = _connectorGUI.NextGeologicalSectionsIndex,
            };
        }
        else
        {
            // A null or empty token ends the call with a plain Exception instead of a reply.
            throw new Exception("Bad authorization token to import a geological sections");
        }
    }
}
