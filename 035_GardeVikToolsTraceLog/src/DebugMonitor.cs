using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GardeVik.Tools.TraceLog
{
   /// <summary>
   /// Provides access to the Debug Monitor.
   /// </summary>
   internal static class DebugMonitor
   {
      /// <summary>
      /// Maximum size of the data passed.
      /// </summary>
      private const int DbWinBufferSize = 4096;

      /// <summary>
      /// Unique name of the named Mutex.
      /// </summary>
      private const string MutexName = "GardeVik.Tools.TraceLog.DebugMonitor";

      /// <summary>
      /// READ access to the named file mapping object.
      /// </summary>
      private const UInt32 SECTION_MAP_READ = 0x0004;

      /// <summary>
      /// Signals that the buffer is free to use.
      /// </summary>
      private static EventWaitHandle s_AckEvent;

      /// <summary>
      /// Signals that the string is ready to be read.
      /// </summary>
      private static EventWaitHandle s_ReadyEvent;

      /// <summary>
      /// Signals the capture event that it should stop.
      /// </summary>
      private static ManualResetEvent s_StopCaptureEvent;

      /// <summary>
      /// Thread in charge of capturing the Debug Monitor messages.
      /// </summary>
      private static Thread s_CaptureThread;

      /// <summary>
      /// Holds the named Mutex used to ensure only one copy of GardeVik.TraceLog.Viewer is running.
      /// </summary>
      private static Mutex s_Mutex;

      /// <summary>
      /// Represents the file mapping object that passes the data.
      /// </summary>
      private static IntPtr s_SharedFile = IntPtr.Zero;

      /// <summary>
      /// Holds a pointer to the mapped view of the file.
      /// </summary>
      private static IntPtr s_SharedMem = IntPtr.Zero;

      /// <summary>
      /// Synchronizes changes in state to the object.
      /// </summary>
      private static readonly object s_SyncRoot = new Object();

      /// <summary>
      /// Event raised each time a debug string is captured.
      /// </summary>
      private static OnOutputDebugStringHandler OnOutputDebugString;

      /// <summary>
      /// Starts capturing Debug Monitor messages.
      /// </summary>
      /// <param name="onOutputDebugString">Handler to be invoked when a message is captured.</param>
      /// <exception cref="System.ArgumentNullException">Thrown if the handler is null.</exception>
      /// <exception cref="System.ApplicationException">Thrown if there is already a running instance.</exception>
      /// <exception cref="System.NotSupportedException">Thrown if the system is not supported.</exception>
      public static void Start(OnOutputDebugStringHandler onOutputDebugString)
      {
         if (onOutputDebugString == null)
         {
            throw new ArgumentNullException("onOutputDebugString", "A handler is required.");
         }

         lock (s_SyncRoot)
         {
            if (null != s_CaptureThread)
            {
               throw new ApplicationException("This TraceLogViewer is already started.");
            }

            // This is a plain substring test on the version text. For example, "Microsoft Windows
            // NT 6.1.7601 Service Pack 1" passes, and any text without "Microsoft" is rejected
            // before a handle is created. Unix passes too: there the viewer runs under Mono, whose
            // .exe.config maps kernel32 to the native stand-in (stubs/kernel32) that provides the
            // file mapping.
            if (Environment.OSVersion.ToString().IndexOf("Microsoft") == -1 && PlatformID.Unix != Environment.OSVersion.Platform)
            {
               throw new NotSupportedException("This TraceLogViewer is only supported on Microsoft operating systems.");
            }

            bool createdNew;
            // The mutex is created without ownership; only its name matters. If another process
            // already holds a handle with this name, createdNew is false and Start refuses to
            // capture.
            s_Mutex = new Mutex(false, MutexName, out createdNew);
            if (!createdNew)
            {
               throw new ApplicationException("There is already an instance of TraceLog.Viewer running.");
            }
            s_StopCaptureEvent = new ManualResetEvent(false);
            bool dummy0;
            // These names must match the ones the writing programs open. Whether the events
            // already existed is ignored, since either way the same shared objects are used. Both
            // are auto-reset, so each Set releases one waiter.
            s_AckEvent = new EventWaitHandle(false, EventResetMode.AutoReset, "DBWIN_BUFFER_READY", out dummy0);
            bool dummy1;
            s_ReadyEvent = new EventWaitHandle(false, EventResetMode.AutoReset, "DBWIN_DATA_READY", out dummy1);

            SECURITY_ATTRIBUTES securityAttributes = new SECURITY_ATTRIBUTES();

            // A handle of -1 backs the mapping with the paging file instead of a disk file. The
            // high size word is 0, so the mapping is exactly DbWinBufferSize bytes.
            s_SharedFile = CreateFileMapping(new IntPtr(-1), ref securityAttributes, PageProtection.ReadWrite, 0, DbWinBufferSize, "DBWIN_BUFFER");
            if (s_SharedFile == IntPtr.Zero)
            {
               throw CreateApplicationException("Failed to create a file mapping to slot 'DBWIN_BUFFER'");
            }

            s_SharedMem = MapViewOfFile(s_SharedFile, SECTION_MAP_READ, 0, 0, DbWinBufferSize);
            if (s_SharedMem == IntPtr.Zero)
            {
               throw CreateApplicationException("Failed to create a mapping view for slot 'DBWIN_BUFFER'");
            }

            // The thread starts last because Capture uses every handle and the handler straight
            // away. It is a foreground thread, so the process does not end until capture stops.
            OnOutputDebugString = onOutputDebugString;
            s_CaptureThread = new Thread(Capture);
            s_CaptureThread.Priority = ThreadPriority.AboveNormal;
            s_CaptureThread.Start();
         }
      }

      /// <summary>
      /// Stops capturing Debug Monitor messages.
      /// </summary>
      public static void Stop()
      {
         lock (s_SyncRoot)
         {
            if (null == s_CaptureThread)
            {
               return;
            }

            // A manual-reset event stays signalled, so the capture thread sees the request even if
            // it is not waiting at this moment.
            s_StopCaptureEvent.Set();

            // Stop may be called from inside the handler, on the capture thread itself. Joining
            // that thread would never return, so the loop is left to notice the signal.
            if (Thread.CurrentThread.ManagedThreadId == s_CaptureThread.ManagedThreadId)
            {
               // We will exit eventually..
               return;
            }

            // Waits at most 1000 ms for the loop to return before aborting it.
            if (!s_CaptureThread.Join(1000))
            {
               // Thread is taking too long to signal that it stopped, force the kill
               s_CaptureThread.Abort();
            }

            OnOutputDebugString = null;
            s_CaptureThread = null;
         }
      }

      /// <summary>
      /// Arranges capture methods as a thread function.
      /// </summary>
      private static void Capture()
      {
         try
         {
            // Text begins after the leading 4-byte int. For a view at 0x10000 the text starts at
            // 0x10004, which leaves at most 4092 bytes for it. PtrToStringAnsi reads up to the
            // first zero byte.
            IntPtr buffer = new IntPtr((s_SharedMem.ToInt64()) + Marshal.SizeOf(typeof(int))); // Data offset

            // WaitAny reports the lowest index when several handles are signalled, so a stop
            // request wins over pending data.
            WaitHandle[] handles = new WaitHandle[] { s_StopCaptureEvent, s_ReadyEvent };

            // Each pass marks the buffer free and then waits. The handler runs before the next
            // Set, so writers stay blocked for as long as the handler takes.
            while (true)
            {
               // The OutputDebugString function notifies the debugger by sending the 
               // OUTPUT_DEBUG_STRING_EVENT debugging event with two pieces of data: 
               // a pointer to the string and the length of the string. After sending 
               // the debugging event, OutputDebugString copies the string at the 
               // address specified by lpOutputString into the buffer and then copies 
               // the first 4 bytes of the buffer (which is the length of the string) 
               // to the location specified by lpLength.The debugger sends a signal 
               // to DBWIN to indicate that it has completed its processing of the 
               // OUTPUT_DEBUG_STRING_EVENT. At that point, the OutputDebugString function 
               // returns.
               s_AckEvent.Set();

               int executed = WaitHandle.WaitAny(handles);
               switch (executed)
               {
                  case 0:
                     // The StopCaptureEvent was set
                     return;

                  // The buffer is read only here, before it is handed back on the next pass, so a
                  // writer cannot overwrite it mid-read.
                  case 1:
                     // The ReadyEvent was set
                     // Extract the (System.Int32) size of the buffer and then capture
                     // each char on the buffer
                     OnOutputDebugString(Marshal.ReadInt32(s_SharedMem), Marshal.PtrToStringAnsi(buffer));
                     break;

                  default:
                     // We should never get here!
                     break;
               }
            }
         }
         catch (ThreadAbortException)
         {
            // The thread was forcefully aborted, ignore
            return;
         }
         finally
         {
            // Cleanup runs on the capture thread however the loop ends, including after an abort,
            // so the shared handles and the mutex are released there.
            Dispose();
         }
      }

      /// <summary>
      /// Releases everything Start created. The view is unmapped before its mapping handle is
      /// closed. A failed unmap or close throws, and the steps after it do not run.
      /// </summary>
      private static void Dispose()
      {
         s_StopCaptureEvent.Close();
         s_AckEvent.Close();
         s_ReadyEvent.Close();

         if (s_SharedMem != IntPtr.Zero)
         {
            if (!UnmapViewOfFile(s_SharedMem))
            {
               throw CreateApplicationException("Failed to unmap view for slot 'DBWIN_BUFFER'");
            }
            s_SharedMem = IntPtr.Zero;
         }
         if (s_SharedFile != IntPtr.Zero)
         {
            if (!CloseHandle(s_SharedFile))
            {
               throw CreateApplicationException("Failed to close handle for 'SharedFile'");
            }
            s_SharedFile = IntPtr.Zero;
         }

         // Closing the mutex last frees its name, so another copy can pass the check in Start once
         // no other handle to it remains.
         s_Mutex.Close();
      }

      /// <summary>
      /// GetLastWin32Error is meaningful only because the imports set SetLastError = true. It must
      /// run right after the failing call, before another interop call replaces the code.
      /// </summary>
      private static ApplicationException CreateApplicationException(string text)
      {
         if (string.IsNullOrEmpty(text))
         {
            throw new ArgumentNullException("text", "'text' may not be empty or null.");
         }
         return new ApplicationException(String.Format("{0}. Last Win32 Error was {1}", text, Marshal.GetLastWin32Error()));
      }

      [DllImport("kernel32.dll", SetLastError = true)]
      static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, UInt32 dwDesiredAccess, UInt32 dwFileOffsetHigh, UInt32 dwFileOffsetLow, UInt32 dwNumberOfBytesToMap);

      [DllImport("kernel32.dll", SetLastError = true)]
      [return: MarshalAs(UnmanagedType.Bool)]
      static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

      /// <summary>
      /// With the default ANSI character set the runtime binds CreateFileMappingA and passes the
      /// name as ANSI.
      /// </summary>
      [DllImport("kernel32.dll", SetLastError = true)]
      static extern IntPtr CreateFileMapping(IntPtr hFile, ref SECURITY_ATTRIBUTES lpFileMappingAttributes, PageProtection flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName);

      [DllImport("kernel32.dll", SetLastError = true)]
      private static extern bool CloseHandle(IntPtr hHandle);

      /// <summary>
      /// Field order follows the Win32 SECURITY_ATTRIBUTES layout and must not change.
      /// </summary>
      struct SECURITY_ATTRIBUTES
      {
         public int nLength;
         public IntPtr lpSecurityDescriptor;
         public int bInheritHandle;
      }

      /// <summary>
      /// ReadWrite is the Win32 PAGE_READWRITE value. The view itself is still mapped read-only.
      /// </summary>
      [Flags]
      enum PageProtection : uint
      {
         ReadWrite = 0x04,
      }
   }
}
