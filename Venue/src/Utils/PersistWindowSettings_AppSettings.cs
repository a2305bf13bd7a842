using System.Runtime.InteropServices;

namespace ValletraCentralFx.Utils
{
    /// <summary>
    /// A window's placement as Get/SetWindowPlacement (user32) read and write it.
    /// </summary>
    public class PersistWindowSettings_AppSettings
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINT minPosition;
            public POINT maxPosition;
            public RECT normalPosition;
        }
    }
}
