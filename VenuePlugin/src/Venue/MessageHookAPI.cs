using System;
using System.Runtime.InteropServices;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Windows hooks (user32), to see the messages sent to a window of another component.
    /// </summary>
    public static class MessageHookAPI
    {
        public const int WH_CALLWNDPROC = 4;
        public const uint WM_FLICK = 0x02CB;

        public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// What a WH_CALLWNDPROC hook receives: the message sent and its window.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CWPSTRUCT
        {
            public IntPtr lParam;
            public IntPtr wParam;
            public uint message;
            public IntPtr hwnd;
        }

        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, int lpdwProcessId);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(int hhk, int nCode, IntPtr wParam, IntPtr lParam);
    }

    /// <summary>
    /// Finds the first window of a class among the descendants of a window.
    /// </summary>
    public class FindChildWindow
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);

        public FindChildWindow(IntPtr parent, string className)
        {
            EnumChildWindows(parent, (hWnd, lParam) =>
            {
                System.Text.StringBuilder name = new System.Text.StringBuilder(256);
                GetClassName(hWnd, name, name.Capacity);
                if (name.ToString() != className)
                    return true;
                FoundHandle = hWnd;
                return false;
            }, IntPtr.Zero);
        }

        /// <summary>
        /// The window found, or IntPtr.Zero.
        /// </summary>
        public IntPtr FoundHandle { get; private set; }
    }
}
