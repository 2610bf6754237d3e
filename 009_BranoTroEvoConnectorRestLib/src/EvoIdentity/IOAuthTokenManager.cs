using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity
{
    /// <summary>
    /// Abstract interface for OAuth token management and HTTP requests with bearer authentication.
    /// </summary>
    public interface IOAuthTokenManager : IDisposable
    {
        /// <summary>
        /// Sends an authenticated HTTP request using the HTTP client provided by the caller.
        /// </summary>
        /// <param name="evoHttpClient">HTTP client instance to use for the request</param>
        /// <param name="request">HTTP request message to send</param>
        /// <param name="logger">Initialized logging instance for a class</param>
        /// <param name="cancellationToken">Optional cancellation token for request cancellation</param>
        /// <returns>Task representing the asynchronous operation, containing the HTTP response</returns>
        Task<HttpResponseMessage> SendAsync(IEvoHttpClient evoHttpClient, HttpRequestMessage request, ILogger logger, CancellationToken? cancellationToken = null);
    }
}
