using System;
using System.Runtime.InteropServices;

namespace BranoTro.Evo.WinApiUtils
{
    /// <summary>
    /// Win32 window-handle helpers used to embed the connector's dialogs in the host's window.
    /// Off Windows (e.g. WinForms under Mono) there is no user32: handles are not re-parented,
    /// no message is posted and a client area reads as empty.
    /// </summary>
    public static class WinHandleUtils
    {
        /// <summary>
        /// Message posted to the host window asking it to resize its client area:
        /// wParam holds the width and lParam the height, in pixels (the form's outer size, as
        /// FormWithExternalParent.ShowForm sends it). No code or comment here names the message
        /// the host listens for, so this private application message is this library's choice.
        /// </summary>
        public const uint WM_REQUEST_RESIZE_CLIENT_AREA = 0x8000 + 1; // WM_APP + 1

        private static readonly bool IsWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

        /// <summary>
        /// Size of the client area of the given window.
        /// </summary>
        public static (int Width, int Height) GetClientArea(nint winHandle)
        {
            if (!IsWindows || !NativeMethods.GetClientRect(winHandle, out NativeMethods.RECT rect))
            {
                return (0, 0);
            }
            return (rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        /// <summary>
        /// Makes <paramref name="parent"/> the parent window of <paramref name="child"/>;
        /// IntPtr.Zero makes the child a top-level window again.
        /// </summary>
        public static void SetParent(IntPtr child, nint parent)
        {
            if (IsWindows)
            {
                NativeMethods.SetParent(child, parent);
            }
        }

        /// <summary>
        /// Posts the parent window a request to fit its client area to the given size.
        /// </summary>
        public static void PostMsgRequestToResizeClientArea(nint parent, int width, int height)
        {
            if (IsWindows && parent != IntPtr.Zero)
            {
                NativeMethods.PostMessage(parent, WM_REQUEST_RESIZE_CLIENT_AREA, (IntPtr)width, (IntPtr)height);
            }
        }

        private static class NativeMethods
        {
            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
            }

            [DllImport("user32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

            [DllImport("user32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        }
    }
}
