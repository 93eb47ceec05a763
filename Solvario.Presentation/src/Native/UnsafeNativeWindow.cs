/*
 * Declares P/Invoke entry points into user32 for reading and writing window long values, in 32-bit
 * int forms and pointer-sized IntPtr forms.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace Solvario.Presentation.Native
{
    /// <summary>
    /// Every import sets SetLastError, so the error code of a failed call can be read with
    /// Marshal.GetLastWin32Error. With CharSet.Unicode and inexact spelling, the runtime binds the
    /// W export, e.g. GetWindowLongW. HandleRef keeps the wrapper that owns the handle reachable
    /// until the native call returns. The Ptr entry points are exported only by 64-bit user32, so a
    /// 32-bit process gets EntryPointNotFoundException from them.
    /// </summary>
    internal static class UnsafeNativeWindow
    {
        /// <summary>
        /// Module name shared by all four imports.
        /// </summary>
        private const string LIBRARY = "user32.dll";

        // must use GetWindowLongPtr on 64-bit systems
        // see http://msdn.microsoft.com/en-us/library/windows/desktop/ms633584(v=vs.85).aspx
        [DllImport(LIBRARY, ExactSpelling = false, EntryPoint = "GetWindowLong", CallingConvention = CallingConvention.Winapi, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);

        // must use GetWindowLongPtr on 64-bit systems
        // see http://msdn.microsoft.com/en-us/library/windows/desktop/ms633584(v=vs.85).aspx
        [DllImport(LIBRARY, ExactSpelling = false, EntryPoint = "GetWindowLongPtr", CallingConvention = CallingConvention.Winapi, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr GetWindowLongPtr(HandleRef hWnd, int nIndex);

        // must use SetWindowLongPtr on 64-bit systems
        // see http://msdn.microsoft.com/en-us/library/windows/desktop/ms633591(v=vs.85).aspx
        [DllImport(LIBRARY, ExactSpelling = false, EntryPoint = "SetWindowLong", CallingConvention = CallingConvention.Winapi, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int SetWindowLong(HandleRef hwnd, int index, int value);

        // must use SetWindowLongPtr on 64-bit systems
        // see http://msdn.microsoft.com/en-us/library/windows/desktop/ms633591(v=vs.85).aspx
        [DllImport(LIBRARY, ExactSpelling = false, EntryPoint = "SetWindowLongPtr", CallingConvention = CallingConvention.Winapi, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr SetWindowLongPtr(HandleRef hwnd, int index, IntPtr value);
    }
}
