using System;
using System.Net.Http;
using System.Runtime.InteropServices;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity
{
    /// <summary>
    /// .NET wrapper around the desktop connection client's native API.
    /// </summary>
    public static class BccApiInterop
    {
        /// <summary>
        /// The minimum major version of the desktop client this binary is designed to work with.
        /// </summary>
        public const int BCC_MIN_SUPPORTED_MAJOR_VERSION = 24;

        /// <summary>
        /// Initializes the desktop client's native API.
        /// </summary>
        /// <param name="threading">Threading model for the API instance.</param>
        /// <returns>Returns a handle to the API instance.</returns>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CCApi_InitializeApi(COM_THREADING threading);

        /// <summary>
        /// Requests an authentication token.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        /// <param name="clientId">Name/GUID for the identifying app</param>
        /// <param name="scopes">Scopes for the returned token.</param>
        /// <param name="redirectUri">The redirect back to the client exchanging the token.</param>
        /// <param name="codeChallenge">The code challenge to use in the token request.</param>
        /// <param name="state">A state value to return if necessary</param>
        [DllImport("CCApi.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_InitiateTokenRequest(IntPtr apiHandle,
            [MarshalAs(UnmanagedType.LPWStr)] string clientId,
            [MarshalAs(UnmanagedType.LPWStr)] string scopes,
            [MarshalAs(UnmanagedType.LPWStr)] string redirectUri,
            [MarshalAs(UnmanagedType.LPWStr)] string codeChallenge,
            [MarshalAs(UnmanagedType.LPWStr)] string state);

        /// <summary>
        /// Displays the desktop client's login dialog.
        /// </summary>
        /// <param name="apiHandle">Handle to the API instance.</param>
        /// <param name="parentWindowHandle">Handle to the login dialog's owner window.</param>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_ShowLoginWindow(IntPtr apiHandle, long parentWindowHandle);

        /// <summary>
        /// Requests that the desktop client launch.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        /// <param name="minimizeOnStartup">Whether the client starts minimized.</param>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_StartClientApp(IntPtr apiHandle, [MarshalAs(UnmanagedType.Bool)] bool minimizeOnStartup);

        /// <summary>
        /// Releases the native API.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CCApi_FreeApi(IntPtr apiHandle);

        /// <summary>
        /// Determines whether the desktop client is currently running.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        /// <param name="isRunning">Out parameter indicating whether the desktop client is running.</param>
        /// <returns>Returns APIERR_SUCCESS if no error.</returns>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_IsRunning(IntPtr apiHandle, [MarshalAs(UnmanagedType.I1)] out bool isRunning);

        /// <summary>
        /// Determines whether the current OS user has an active session on this workstation.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        /// <param name="isSessionActive">Out parameter for whether the user session is active.</param>
        /// <returns>Returns APIERR_SUCCESS if no error.</returns>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_IsUserSessionActive(IntPtr apiHandle, [MarshalAs(UnmanagedType.I1)] out bool isSessionActive);

        /// <summary>
        /// Registers an event callback function.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        /// <param name="callback">The callback function.  Note that the delegate passed to the native API must be kept alive.</param>
        /// <returns>Returns APIERR_SUCCESS if no error.</returns>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_AddClientEventListener(IntPtr apiHandle, EventCallback callback);

        /// <summary>
        /// Unregisters an event callback function.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        /// <param name="callback">The callback function to unregister.</param>
        /// <returns>Returns APIERR_SUCCESS if no error.</returns>
        [DllImport("CCApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_RemoveClientEventListener(IntPtr apiHandle, EventCallback callback);

        /// <summary>
        /// Returns the version information for the running version of the desktop client.
        /// </summary>
        /// <param name="apiHandle">The API handle to use.</param>
        /// <param name="buffer">Out parameter for the version information.</param>
        /// <param name="bufferLength">The length in characters of the supplied buffer.</param>
        /// <returns>Returns APIERR_SUCCESS if no error.</returns>
        [DllImport("CCApi.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CCApi_GetClientVersion(IntPtr apiHandle, char[] buffer, ref uint bufferLength);

    }
}
