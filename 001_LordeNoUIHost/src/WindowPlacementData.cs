/*
 * Managed mirrors of the Win32 POINT and WINDOWPLACEMENT structures; sequential layout keeps the
 * declared field order that native calls expect.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace LordeNo.UI.Host
{
    /// <summary>
    /// POINT structure required by WINDOWPLACEMENT structure.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    [Serializable]
    public struct POINT
    {
        public int X;
        public int Y;
    }

    [StructLayout( LayoutKind.Sequential )]
    [Serializable]
    public struct WindowPlacementData
    {
        /// <summary>
        /// Win32 requires this to hold the structure's byte size before a placement call.
        /// </summary>
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}
