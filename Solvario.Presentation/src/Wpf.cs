using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Solvario.Presentation.Native;

namespace Solvario.Presentation
{
    /// <summary>
    /// Native window tweaks that WPF has no property for.
    /// </summary>
    internal static class Wpf
    {
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int WS_MAXIMIZEBOX = 0x00010000;
        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int WS_EX_DLGMODALFRAME = 0x00000001;

        /// <summary>
        /// Gives the window a dialog frame without icon and without minimize and maximize boxes.
        /// Needs the native handle, so it is called from OnSourceInitialized.
        /// </summary>
        public static void SetupDialogWindowStyle(Window window)
        {
            Verify.NotNull(window, "window");

            var handle = new HandleRef(window, new WindowInteropHelper(window).Handle);

            var style = _GetWindowLong(handle, GWL_STYLE);
            _SetWindowLong(handle, GWL_STYLE, style & ~(WS_MAXIMIZEBOX | WS_MINIMIZEBOX));

            var exStyle = _GetWindowLong(handle, GWL_EXSTYLE);
            _SetWindowLong(handle, GWL_EXSTYLE, exStyle | WS_EX_DLGMODALFRAME);
        }

        /// <summary>
        /// The Ptr entry points exist only in 64-bit user32, and a 64-bit process must use them.
        /// </summary>
        private static int _GetWindowLong(HandleRef handle, int index)
        {
            if (Environment.Is64BitProcess == true)
            {
                return (int)UnsafeNativeWindow.GetWindowLongPtr(handle, index).ToInt64();
            }

            return UnsafeNativeWindow.GetWindowLong(handle, index);
        }

        private static void _SetWindowLong(HandleRef handle, int index, int value)
        {
            if (Environment.Is64BitProcess == true)
            {
                UnsafeNativeWindow.SetWindowLongPtr(handle, index, new IntPtr(value));
            }
            else
            {
                UnsafeNativeWindow.SetWindowLong(handle, index, value);
            }
        }
    }
}
