/*
 * Exposes the user32 call that DebugLog uses to focus Notepad before sending Ctrl+End.
 */
using System;
using System.Runtime.InteropServices;


namespace evreVo
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
