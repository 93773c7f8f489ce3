/*
 * Removes a WPF window's minimize and maximize title-bar buttons by reading its Win32 style bits
 * through User32 and writing them back with just those two bits cleared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WindowStyleHelpers;

internal static class WindowExtensions
{
    [DllImport("User32.dll")]
    private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

    [DllImport("User32.dll")]
    private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void HideWindowButtons(this global::System.Windows.Window window)
	{
        // The handle is zero until the window's native HWND exists, so this only has an effect
        // once the window has been shown or its source initialized.
        nint handle = new WindowInteropHelper(window).Handle;
        int style = GetWindowLong(handle, -16);
        // -65537 is ~0x10000 (WS_MAXIMIZEBOX) and -131073 is ~0x20000 (WS_MINIMIZEBOX); ANDing
        // with both keeps all other style bits unchanged.
        SetWindowLong(handle, -16, style & -65537 & -131073);
    }
}
