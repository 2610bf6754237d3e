/*
 * Hands a new IxtadorBA to the managed bootstrapper runtime, then returns 0.
 */
using WixToolset.BootstrapperApplicationApi;

namespace Ixtador.Setup.BA
{
    class Program
    {
        static int Main()
        {
            ManagedBootstrapperApplication.Run(new IxtadorBA());
            return 0;
        }
    }
}
