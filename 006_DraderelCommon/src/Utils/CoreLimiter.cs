/*
 * Declares the thread-count and throttle enums, together with interop declarations: APPBARDATA and
 * RECT structs with sequential layout, the ABE and ABM enums, and the ABS bit flags.
 */
using System;
using System.Runtime.InteropServices;

namespace Draderel.Common.Utils
{
    public enum ThreadCountChange
    {
        None,
        Increase,
        Decrease
    }
    public enum ThrottleType
    {
        Nothing,
        CpuIncrease,
        RamIncrease,
        BothIncrease,
        CpuDecrease,
        RamDecrease,
        BothDecrease,
        ShutdownCore
    }

    public enum TaskbarPosition
    {
        /// <summary>
        /// With Unknown at -1, Left to Bottom take 0 to 3, the same numbers as ABE, so a cast keeps
        /// the edge; for example, ABE.Bottom (3) becomes TaskbarPosition.Bottom.
        /// </summary>
        Unknown = -1,
        Left,
        Top,
        Right,
        Bottom,
    }

    public enum ABE : uint
    {
        Left = 0,
        Top,
        Right,
        Bottom
    }

    public enum ABM : uint
    {
        New,
        Remove,
        QueryPos,
        SetPos,
        GetState,
        GetTaskbarPos,
        Activate,
        GetAutoHideBar,
        SetAutoHideBar,
        WindowPosChanged,
        SetState
    }

    /// <summary>
    /// Sequential layout keeps the fields in declared order when marshalled, with RECT embedded
    /// inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct APPBARDATA
    {
        public uint cbSize;
        public IntPtr hWnd;
        public uint uCallbackMessage;
        public ABE uEdge;
        public RECT rc;
        public int lParam;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left, top, right, bottom;
    }

    public static class ABS
    {
        /// <summary>
        /// Separate bits, so both flags combine with | to 3.
        /// </summary>
        public const int Autohide = 0x0000001;
        public const int AlwaysOnTop = 0x0000002;
    }
}
