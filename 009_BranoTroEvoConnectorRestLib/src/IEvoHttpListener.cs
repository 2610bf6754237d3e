/*
 * Abstracts an HTTP listener that takes URL prefixes, starts, yields request contexts
 * asynchronously and closes.
 */
using System.Threading.Tasks;

namespace BranoTro.Evo.ConnectorRestLib
{
    public interface IEvoHttpListener
    {
        void Start();
        Task<IEvoHttpListenerContext> GetContextAsync();
        void Close();
        void AddPrefix(string prefix);
    }
}
