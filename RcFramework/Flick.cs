using System;
using System.Runtime.InteropServices;

namespace ValletraCentralFx.Framework
{
    /// <summary>
    /// The direction of a pen or touch flick, as WM_TABLET_FLICK numbers it.
    /// </summary>
    public enum FLICKDIRECTION
    {
        FLICKDIRECTION_RIGHT = 0,
        FLICKDIRECTION_UPRIGHT = 1,
        FLICKDIRECTION_UP = 2,
        FLICKDIRECTION_UPLEFT = 3,
        FLICKDIRECTION_LEFT = 4,
        FLICKDIRECTION_DOWNLEFT = 5,
        FLICKDIRECTION_DOWN = 6,
        FLICKDIRECTION_DOWNRIGHT = 7,
    }

    public struct FlickPoint
    {
        public int X;
        public int Y;
    }

    public struct FlickData
    {
        public int ActionCommandCode;
        public FLICKDIRECTION Direction;
        public int ActionArgument;
    }

    public class FlickInfo
    {
        /// <summary>
        /// Where the flick started, in screen coordinates.
        /// </summary>
        public FlickPoint Point;

        public FlickData Data;
    }

    public static class FlickHandler
    {
        /// <summary>
        /// Decodes a WM_TABLET_FLICK: wParam packs the action code (bits 0-4), the direction
        /// (bits 5-7) and the action argument (bits 16-31); lParam packs the screen point, x in
        /// the low word and y in the high word.
        /// </summary>
        public static FlickInfo TranslateMessageData(IntPtr lParam, IntPtr wParam)
        {
            long data = wParam.ToInt64();
            long point = lParam.ToInt64();
            FlickInfo info = new FlickInfo();
            info.Data.ActionCommandCode = (int)(data & 0x1F);
            info.Data.Direction = (FLICKDIRECTION)((data >> 5) & 0x7);
            info.Data.ActionArgument = (int)((data >> 16) & 0xFFFF);
            info.Point.X = (short)(point & 0xFFFF);
            info.Point.Y = (short)((point >> 16) & 0xFFFF);
            return info;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct GESTUREINFO
    {
        public uint cbSize;
        public uint dwFlags;
        public uint dwID;
        public IntPtr hwndTarget;
        public short ptsLocationX;
        public short ptsLocationY;
        public uint dwInstanceID;
        public uint dwSequenceID;
        public ulong ullArguments;
        public uint cbExtraArgs;
    }

    /// <summary>
    /// Windows 7 gestures (WM_GESTURE) through user32.
    /// </summary>
    public static class GestureHandler
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct GESTURECONFIG
        {
            public uint dwID;
            public uint dwWant;
            public uint dwBlock;
        }

        private const uint GC_ALLGESTURES = 0x00000001;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetGestureConfig(IntPtr hwnd, uint dwReserved, uint cIDs, [In] GESTURECONFIG[] pGestureConfig, uint cbSize);

        [DllImport("user32.dll", EntryPoint = "GetGestureInfo", SetLastError = true)]
        private static extern bool GetGestureInfoNative(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo);

        /// <summary>
        /// Asks for every gesture on the window.
        /// </summary>
        public static bool InitGestureConfig(IntPtr hwnd)
        {
            GESTURECONFIG[] config = { new GESTURECONFIG { dwID = 0, dwWant = GC_ALLGESTURES, dwBlock = 0 } };
            return SetGestureConfig(hwnd, 0, 1, config, (uint)Marshal.SizeOf(typeof(GESTURECONFIG)));
        }

        public static bool GetGestureInfo(IntPtr lParam, ref GESTUREINFO info)
        {
            return GetGestureInfoNative(lParam, ref info);
        }
    }
}
