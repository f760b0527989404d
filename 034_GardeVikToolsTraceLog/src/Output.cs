/*
 * Sends each formatted record to System.Diagnostics.Trace and, while a debugger is attached, also
 * writes it straight into the shared DBWIN_BUFFER used by the Windows debug-output protocol.
 * OutputStart opens the system DBWinMutex once and OutputStop closes it. The handle in
 * s_DbwinMutexPtr, guarded by s_Lock, gates every buffer write, so PseudoOutputDebugString does
 * nothing before OutputStart succeeds or after OutputStop. DoOutput truncates the message and
 * formats it through Format.Default before writing.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace GardeVik.Tools.TraceLog
{
    internal static class Output
    {
        private const uint TimeoutInfinite = 0xFFFFFFFF;

        private const string DbwinMutexName = "DBWinMutex";
        private const string DbwinFileMappingName = "DBWIN_BUFFER";
        private const string DbwinBufferAvailableEventName = "DBWIN_BUFFER_READY";
        private const string DbwinBufferWrittenEventName = "DBWIN_DATA_READY";

        private const int DbwinBufferWriteTimeoutMS = 10000;
        /// <summary>
        /// The shared buffer holds a 4-byte process id followed by the null-terminated ANSI text,
        /// which leaves 4092 bytes for the text and its terminator.
        /// </summary>
        private const int DbwinBufferMessageSize = 4096 - sizeof(int);
        private const int MaxMessageLength = 3450;

        private static readonly object s_Lock = new object();
        private static readonly string s_ProcessName = Process.GetCurrentProcess().ProcessName;
        private static readonly int s_ProcessId = Process.GetCurrentProcess().Id;

        private static IntPtr s_DbwinMutexPtr;

        internal static void OutputStart()
        {
            lock (s_Lock)
            {
                // A second call returns here and logs no second Start record; if OpenMutex fails,
                // the handle stays zero and a later call tries again.
                if (IntPtr.Zero != s_DbwinMutexPtr)
                    return;

                s_DbwinMutexPtr = WinApi.OpenMutex((int)WinApi.SYNCHRONIZE, false, DbwinMutexName);
            }

            DoOutput(s_ProcessName, Severity.Start, "Logging started. ProcessId = " + s_ProcessId.ToString("X4") + ".");
        }

        internal static void OutputStop()
        {
            // The Stop record is written before the mutex handle is closed, so it can still reach
            // the debugger buffer.
            DoOutput(s_ProcessName, Severity.Stop, "Logging stopped. ProcessId = " + s_ProcessId.ToString("X4") + ".");

            lock (s_Lock)
            {
                if (IntPtr.Zero == s_DbwinMutexPtr)
                    return;

                WinApi.CloseHandle(s_DbwinMutexPtr);
                s_DbwinMutexPtr = IntPtr.Zero;
            }
        }

        internal static void DoOutput(string source, Severity severity, string message)
        {
            // For example, a 5000-character message keeps only its first 3450 characters before
            // the header is added.
            if (message.Length > MaxMessageLength)
            {
                message = message.Substring(0, MaxMessageLength);
            }

            string text = Format.Default(source, severity, message, DateTime.Now);
            bool isDebuggerAttached = WinApi.IsDebuggerPresent();

            Trace.Write(text);

            if (isDebuggerAttached)
            {
                // The text is cut to 4091 characters so that, with its null terminator, it fits
                // the 4092 bytes after the process id.
                if (text.Length > DbwinBufferMessageSize - 1)
                {
                    text = text.Substring(0, DbwinBufferMessageSize - 1);
                }

                PseudoOutputDebugString(text);
            }
        }

        private static void PseudoOutputDebugString(string message)
        {
            if (IntPtr.Zero == s_DbwinMutexPtr)
                return;

            IntPtr sharedFilePtr = WinApi.OpenFileMapping(WinApi.SECTION_MAP_WRITE, false, DbwinFileMappingName);
            if (IntPtr.Zero == sharedFilePtr)
                return;

            IntPtr sharedMemPtr = WinApi.MapViewOfFile(sharedFilePtr, WinApi.SECTION_MAP_WRITE, 0, 0, 0);
            if (IntPtr.Zero == sharedMemPtr)
            {
                WinApi.CloseHandle(sharedFilePtr);
                return;
            }

            // The mutex serialises writers across processes and the wait for it has no limit. The
            // wait for the buffer-ready event below gives up after 10 seconds, and the record is
            // then dropped.
            WinApi.WaitForSingleObject(s_DbwinMutexPtr, TimeoutInfinite);

            IntPtr requestReadyPtr = WinApi.OpenEvent(WinApi.SYNCHRONIZE, false, DbwinBufferAvailableEventName);
            IntPtr responseReadyPtr = WinApi.OpenEvent(WinApi.EVENT_MODIFY_STATE, false, DbwinBufferWrittenEventName);
            if (IntPtr.Zero != requestReadyPtr && IntPtr.Zero != responseReadyPtr)
            {
                if (WinApi.WAIT_OBJECT_0 == WinApi.WaitForSingleObject(requestReadyPtr, DbwinBufferWriteTimeoutMS))
                {
                    Marshal.WriteInt32(sharedMemPtr, s_ProcessId);
                    // The extra byte copies the null terminator that ANSI marshalling appends to
                    // the string.
                    int size = message.Length + 1;
                    IntPtr sbPtr = new IntPtr(sharedMemPtr.ToInt64() + sizeof(int));
                    WinApi.CopyMemoryAnsi(sbPtr, message, size);
                    WinApi.SetEvent(responseReadyPtr);
                }
            }

            // The mutex is released only after the write and the data-ready signal, so no other
            // writer touches the buffer until the reader has been told.
            WinApi.ReleaseMutex(s_DbwinMutexPtr);

            WinApi.CloseHandle(requestReadyPtr);
            WinApi.CloseHandle(responseReadyPtr);
            WinApi.UnmapViewOfFile(sharedMemPtr);
            WinApi.CloseHandle(sharedFilePtr);
        }
    }
}
