/*
 * Abstracts one received HTTP request: reading a named query-string value and sending a response
 * with status, content type and transfer options.
 */
namespace BranoTro.Evo.ConnectorRestLib
{
    public interface IEvoHttpListenerContext
    {
        string GetRequestQueryString(string varName);

        void SendResponse(
            int statusCode,
            string contentType,
            bool keepAlive,
            bool sendChunked,
            string responseContent,
            bool willBlock);
     }
}
