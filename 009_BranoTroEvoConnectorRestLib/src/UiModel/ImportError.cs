/*
 * Error payload pairing a message with an HTTP status code.
 */
namespace BranoTro.Evo.ConnectorRestLib.UiModel;

public record ImportError(
    string errorMessage,
    System.Net.HttpStatusCode statusCode
);
