/*
 * Declares the kernel32 functions and access-right constants that Output needs to open the
 * debug-output mutex, events and shared memory section, to write into that section, and to ask
 * whether a debugger is attached. Handles come back as IntPtr, with IntPtr.Zero meaning failure,
 * and callers close them with CloseHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace GardeVik.Tools.TraceLog
{
    internal static class WinApi
    {
        // ReSharper disable InconsistentNaming
        // ReSharper disable InconsistentNaming

        private const string Kernel32 = "kernel32.dll";

        internal const uint WAIT_OBJECT_0 = 0;

        internal const uint SECTION_MAP_WRITE = 0x0002;
        /// <summary>
        /// SYNCHRONIZE allows waiting on a mutex or event, EVENT_MODIFY_STATE allows SetEvent, and
        /// SECTION_MAP_WRITE allows mapping a section for writing.
        /// </summary>
        internal const uint SYNCHRONIZE = 0x00100000;
        internal const uint EVENT_MODIFY_STATE = 0x00000002;

        [DllImport(Kernel32, SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr hObject);

        [DllImport(Kernel32, CharSet = CharSet.Auto, BestFitMapping = false, SetLastError = true)]
        internal static extern IntPtr OpenMutex(int desiredAccess, bool inheritHandle, string name);

        [DllImport(Kernel32, SetLastError = true)]
        internal static extern bool ReleaseMutex(IntPtr hMutex);

        [DllImport(Kernel32, SetLastError=true)]
        internal static extern IntPtr OpenEvent(uint dwDesiredAccess, bool bInheritHandle, string lpName);

        [DllImport(Kernel32)]
        internal static extern bool SetEvent(IntPtr hEvent);

        /// <summary>
        /// Returns WAIT_OBJECT_0 (zero) when the object is signalled.
        /// </summary>
        [DllImport(Kernel32, SetLastError=true)]
        internal static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

        /// <summary>
        /// A byte count of zero maps the whole section from the given offset.
        /// </summary>
        [DllImport(Kernel32, SetLastError=true)]
        internal static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess,
                                                    uint dwFileOffsetHigh, uint dwFileOffsetLow,
                                                    uint dwNumberOfBytesToMap);

        [DllImport(Kernel32, SetLastError=true)]
        internal static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport(Kernel32, SetLastError=true)]
        internal static extern IntPtr OpenFileMapping(uint dwDesiredAccess, bool bInheritHandle, string lpName);

        /// <summary>
        /// RtlMoveMemory copies sizetcb bytes. With CharSet.Ansi the string is first marshalled to
        /// a null-terminated ANSI buffer, and the bytes are copied from that buffer.
        /// </summary>
        [DllImport(Kernel32, EntryPoint = "RtlMoveMemory", CharSet = CharSet.Ansi, BestFitMapping = false)]
        internal static extern void CopyMemoryAnsi(IntPtr pdst, string psrc, int sizetcb);

        [DllImport(Kernel32, SetLastError=true)]
        internal static extern bool IsDebuggerPresent();
    }
}
