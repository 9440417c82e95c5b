/*
 * Finds and activates another instance's main window through user32 (Windows only; the caller
 * keeps these calls inside its try).
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace MatrixScreen.Class
{
    /// <summary>
    /// Walks the top-level windows with EnumWindows to find the first one whose title and owning
    /// process name both match. Bringing that window forward is left to the caller, through the two
    /// public imports ShowWindowAsync and SetForegroundWindow.
    /// </summary>
    public static class ProessMessage
    {
        delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);
        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 按进程名与窗口标题查找窗口句柄，找不到返回 IntPtr.Zero
        /// </summary>
        public static IntPtr GetProcessHandle(string processName, string windowName)
        {
            IntPtr found = IntPtr.Zero;
            // The callback returns false on a match, which stops the walk early. found stays
            // IntPtr.Zero when every window has been walked without a match.
            EnumWindows((hWnd, lParam) =>
            {
                uint processId;
                GetWindowThreadProcessId(hWnd, out processId);
                // GetWindowText copies at most 255 characters plus the terminator, so a longer
                // title is cut short and cannot equal windowName.
                StringBuilder text = new StringBuilder(256);
                GetWindowText(hWnd, text, text.Capacity);
                // The title is compared first, so the process is looked up only for windows whose
                // title already matches.
                if (text.ToString() == windowName && Process.GetProcessById((int)processId).ProcessName == processName)
                {
                    found = hWnd;
                    return false;
                }
                return true;
            }, IntPtr.Zero);
            return found;
        }
    }
}
