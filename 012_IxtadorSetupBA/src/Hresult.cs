/*
 * Converts Win32 error codes to HRESULTs and tests an HRESULT, where any non-negative value counts
 * as success.
 */
namespace Ixtador.Setup.BA
{
    class Hresult
    {
        public static bool Succeeded(int status)
        {
            return status >= 0;
        }

        public static int FromWin32(Win32ErrorCode win32Error)
        {
            return FromWin32((int)win32Error);
        }

        public static int FromWin32(int win32Error)
        {
            if (win32Error > 0)
            {
                // Example: 0x32 gives 0x80070032, a negative int that Succeeded rejects; zero or
                // negative input is returned unchanged.
                return unchecked((int)0x80070000) | (win32Error & 0xFFFF);
            }

            return win32Error;
        }

        internal enum Win32ErrorCode
        {
            NotSupported = 0x32
        }
    }
}
