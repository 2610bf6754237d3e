/*
 * Pairs an error message with the HTTP status of a failed publish.
 */
using System.Net;

namespace BranoTro.Evo.ConnectorRestLib.UiModel;

public record PublishError(string errorMessage, HttpStatusCode statusCode);
