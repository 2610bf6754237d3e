using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BranoTro.Evo.ConnectorRestLib
{
    /// <summary>
    /// Abstraction over the HTTP client used for Evo API calls.
    /// </summary>
    public interface IEvoHttpClient : IDisposable
    {
        /// <summary>
        /// Sends an HTTP request as an asynchronous operation.
        /// </summary>
        /// <param name="request">The HTTP request message to send.</param>
        /// <param name="token">Optional cancellation token to cancel the operation.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the HTTP response message.</returns>
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken? token = null);

        Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content, CancellationToken? token = null);

        Task<HttpResponseMessage> GetAsync(string requestUri, CancellationToken? token = null);

        /// <summary>
        /// Called after ClearUserAgent when a client is built, so adding replaces the agent instead
        /// of stacking another value onto it.
        /// </summary>
        void AddUserAgent(string userAgent);

        void ClearUserAgent();
        
        void SetBaseAddress(Uri baseAddress);
        
        /// <summary>
        /// Returns a TimeSpan, so callers get a timeout value back from setting a new one.
        /// </summary>
        TimeSpan SetTimeout(TimeSpan timeout);
    }
}
