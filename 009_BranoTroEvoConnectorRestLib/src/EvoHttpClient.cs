/*
 * Wraps one HttpClient behind IEvoHttpClient. It takes its timeout from the constructor argument
 * or the environment, and forwards send, post and get calls with or without a cancellation token.
 * The header, base address and timeout setters change that single client, so they affect every
 * later request.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BranoTro.Evo.ConnectorRestLib;

public class EvoHttpClient : IEvoHttpClient, IDisposable
{
    private readonly HttpClient _httpClient;

    public EvoHttpClient(EvoEnvironment env, double? timeoutSec = null)
    {
        _httpClient = new HttpClient();
        // An explicit timeoutSec wins over env.DefaultHttpRequestTimeoutSec: passing 30 with 60
        // configured gives 30 seconds. If neither is set, HttpClient keeps its default of 100
        // seconds.
        if (timeoutSec.HasValue)
        {
            _httpClient.Timeout = TimeSpan.FromSeconds(timeoutSec.Value);
        }
        else if (env.DefaultHttpRequestTimeoutSec.HasValue)
        {
            _httpClient.Timeout = TimeSpan.FromSeconds(env.DefaultHttpRequestTimeoutSec.Value);
        }
    }

    public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken? token)
    {
        // A null token calls the HttpClient overload that takes no token.
        if (token.HasValue)
        {
            return _httpClient.SendAsync(request, token.Value);
        }
        else
        {
            return _httpClient.SendAsync(request);
        }
    }

    public Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content, CancellationToken? token)
    {
        if (token.HasValue)
        {
            return _httpClient.PostAsync(requestUri, content, token.Value);
        }
        else
        {
            return _httpClient.PostAsync(requestUri, content);
        }
    }

    public Task<HttpResponseMessage> GetAsync(string requestUri, CancellationToken? token)
    {
        if (token.HasValue)
        {
            return _httpClient.GetAsync(requestUri, token.Value);
        }
        else
        {
            return _httpClient.GetAsync(requestUri);
        }
    }

    public void AddUserAgent(string userAgent)
    {
        // ParseAdd throws FormatException for a value that is not a valid User-Agent product.
        _httpClient.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
    }

    public void ClearUserAgent()
    {
        _httpClient.DefaultRequestHeaders.UserAgent.Clear();
    }

    public void SetBaseAddress(Uri baseAddress)
    {
        // HttpClient rejects this change with InvalidOperationException once it has sent its first
        // request.
        _httpClient.BaseAddress = baseAddress;
    }

    public TimeSpan SetTimeout(TimeSpan timeout)
    {
        // The previous timeout is returned so the caller can restore it. As with the base address,
        // HttpClient refuses this change after its first request.
        var oldTimeout = _httpClient.Timeout;
        _httpClient.Timeout = timeout;
        return oldTimeout;
    }

    public void Dispose()
    {
        _httpClient.Dispose();
    }
}
