/*
 * Forwards a URL from the command line to another local process through a named pipe. The first
 * argument names the pipe, and the second is the text written to it.
 */
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace BranoTro.Evo.AuthHandler
{
    class Program
    {
        static async Task Main(string[] args)
        {
            await SendUrlThroughNamedPipe(args);
        }

        static async Task<bool> SendUrlThroughNamedPipe(string[] args)
        {
            // With fewer than two arguments, nothing connects or sends.
            if (args.Length < 2)
            {
                return false;
            }

            var pipeName = args[0];
            var url = args[1];

            // Milliseconds, so ConnectAsync waits ten seconds for the server before throwing
            // TimeoutException.
            var timeout = 10000;
            // A dot means the local machine.
            var serverName = ".";

            using (var client = new NamedPipeClientStream(serverName, pipeName, PipeDirection.Out))
            {
                await client.ConnectAsync(timeout);

                using (var sw = new StreamWriter(client) { AutoFlush = true })
                {
                    await sw.WriteAsync(url);
                }
            }

            return true;
        }
    }
}
