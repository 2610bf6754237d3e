/*
 * Error payload pairing a message with an HTTP status code.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel;

using System.Net;

public record InstanceAndWorkspaceError
(
  string errorMessage,
  System.Net.HttpStatusCode statusCode
);
