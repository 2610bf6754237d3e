/*
 * Wraps System.Net.HttpListener behind IEvoHttpListener. Prefixes are added and the listener
 * started; then each GetContextAsync awaits one request and wraps it. Through that wrapper,
 * callers can read a query parameter and send one text response.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Text;

namespace BranoTro.Evo.ConnectorRestLib;

public class EvoHttpListener : IEvoHttpListener
{
    private readonly HttpListener _httpListener;

    public EvoHttpListener()
    {
        _httpListener = new HttpListener();
    }

    public void Start()
    {
        _httpListener.Start();
    }

    public async Task<IEvoHttpListenerContext> GetContextAsync()
    {
        var context = await _httpListener.GetContextAsync();
        return new EvoHttpListenerContext(context);
    }

    public void Close()
    {
        _httpListener.Close();
    }

    public void AddPrefix(string prefix)
    {
        _httpListener.Prefixes.Add(prefix);
    }

    private class EvoHttpListenerContext : IEvoHttpListenerContext
    {
        private HttpListenerContext _context;

        public string? GetRequestQueryString(string varName)
        {
            // Returns null when the query has no variable of that name.
            return _context.Request.QueryString[varName];
        }

        public void SendResponse(int statusCode, string contentType, bool keepAlive, bool sendChunked, string responseContent, bool willBlock)
        {
            // The using disposes the response after Close, which ends this request.
            using var response = _context.Response;
            response.StatusCode = statusCode;
            response.ContentType = contentType;
            response.KeepAlive = keepAlive;
            response.SendChunked = sendChunked;

            byte[] buffer = Encoding.UTF8.GetBytes(responseContent);
            // The length is counted in UTF-8 bytes, not characters, so "é" adds 2.
            response.ContentLength64 = buffer.Length;
            // Close writes the buffer and closes the response; willBlock decides whether the call
            // waits until the data is sent.
            response.Close(buffer, willBlock);
        }

        public EvoHttpListenerContext(HttpListenerContext context)
        {
            _context = context;
        }
    }
}
