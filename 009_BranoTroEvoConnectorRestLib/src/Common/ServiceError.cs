using System.Net;

namespace BranoTro.Evo.ConnectorRestLib.Common
{
    /// <summary>
    /// Represents an error returned by an API service.
    /// </summary>
    public class ServiceError
    {
        /// <summary>
        /// Types of service errors that can occur
        /// </summary>
        public enum ErrorType : int
        {
            /// <summary>Authentication failed or invalid credentials</summary>
            Unauthorized = 0,

            /// <summary>Access denied due to insufficient permissions</summary>
            Forbidden,

            /// <summary>Requested resource does not exist</summary>
            NotFound,

            /// <summary>Request conflicts with current system state</summary>
            Conflict,

            /// <summary>Request validation failed</summary>
            ValidationError,

            /// <summary>Internal server error occurred</summary>
            ServerError,

            /// <summary>Gateway or proxy error</summary>
            BadGateway,

            /// <summary>Response format was unexpected</summary>
            UnexpectedResponse,

            /// <summary>Request timed out</summary>
            Timeout,

            /// <summary>Request was cancelled</summary>
            Cancelled,

            /// <summary>Other unspecified error</summary>
            Other,
        }

        /// <summary>
        /// Gets or sets the type/category of the service error.
        /// </summary>
        public ErrorType Kind { get; set; }

        /// <summary>
        /// Gets or sets the HTTP status code associated with the error.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Returns a formatted string representation of the service error.
        /// </summary>
        /// <returns>Formatted string with error details</returns>
        public override string ToString()
        {
            // The base type has no message field, so only the kind and the status code are shown.
            return $"Error Type: {Kind}\r\n" +
                $"Http Status Code: {StatusCode}";
        }
    }

    /// <summary>
    /// Extended service error that includes a human-readable status message.
    /// </summary>
    public class ServiceErrorMessage : ServiceError
    {
        /// <summary>
        /// Gets or sets the message of the service error.
        /// </summary>
        public string StatusMessage { get => Message; set => Message = value; }

        /// <summary>
        /// Gets or sets the message of the service error.
        /// </summary>
        public string Detail { get => Message; set => Message = value; }

        /// <summary>
        /// Gets or sets the message of the service error.
        /// </summary>
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// Returns a formatted string representation of the error message.
        /// </summary>
        /// <returns>Formatted string with error type, status code, and message</returns>
        public override string ToString()
        {
            return $"Error Type: {Kind}\r\n" +
                $"Http Status Code: {StatusCode}\r\n" +
                $"Message: {Message}";
        }
    }

    /// <summary>
    /// Exception wrapper for service errors with strongly-typed error details.
    /// Provides factory methods for creating Result types from exceptions.
    /// </summary>
    /// <typeparam name="Error">Service-specific error type that inherits from ServiceErrorMessage</typeparam>
    public class ServiceErrorException<Error> : ServiceErrorMessage where Error : ServiceErrorMessage, new()
    {
        /// <summary>
        /// Creates a Result Err type from an exception, mapping common exception types to appropriate service errors.
        /// </summary>
        /// <typeparam name="Value">Expected success type</typeparam>
        /// <param name="ex">Exception to convert</param>
        /// <returns>Result containing appropriate error based on exception type</returns>
        public static Result<Value, Error> Make<Value>(Exception ex)
        {
            // This check has to come before the OperationCanceledException one.
            // TaskCanceledException derives from it, and HttpClient throws it on a timeout, so
            // moving it later would report timeouts as Cancelled.
            if (ex is TaskCanceledException)
            {
                return new Result<Value, Error>.Err(new Error()
                {
                    Kind = ErrorType.Timeout,
                    Message = ex.Message,
                });
            }
            if (ex is OperationCanceledException)
            {
                return new Result<Value, Error>.Err(new Error()
                {
                    Kind = ErrorType.Cancelled,
                    Message = ex.Message,
                });
            }

            // Every other exception is reported as a 500 server error, even though no response may
            // have been received. StatusCode is left at its default of 0 in the two cancel
            // branches above.
            return new Result<Value, Error>.Err(new Error()
            {
                Kind = ErrorType.ServerError,
                StatusCode = HttpStatusCode.InternalServerError,
                Message = ex.Message,
            });
        }
    }
}
