using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.Host
{
   /// <summary>
   /// RECT structure required by WINDOWPLACEMENT structure.
   /// </summary>
   [System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential)]
   [Serializable]
   public struct RECT
   {
      public int Left;
      public int Top;
      public int Right;
      public int Bottom;

      public RECT(int left, int top, int right, int bottom)
      {
         this.Left = left;
         this.Top = top;
         this.Right = right;
         this.Bottom = bottom;
      }
   }

   /// <summary>
   /// Saves and restores the placement of a window on the screen.
   /// </summary>
   public static class WindowPlacement
   {
      /// <summary>
      /// Both directions swallow and log every exception, so a failed save or restore never stops
      /// the window from opening or closing.
      /// </summary>
      private static readonly Source s_Log = new Source("UI.Host.WindowPlacement");

      /// <summary>
      /// Sets the restore position of a window.
      /// </summary>
      /// <param name="windowHandle">The window handle.</param>
      /// <param name="config">Window Placement configuration interface.</param>
      public static void SetPlacement(IntPtr windowHandle, IWindowPlacementConfig config)
      {
         // IsValid is only set by GetPlacement, so before the first save there is nothing to
         // restore and the window keeps its default position.
         if (config.IsValid == false)
         {
            // No placemnet config has been saved so far.
            return;
         }

         WindowPlacementData placement = new WindowPlacementData();
         try
         {
            // length must be set to the structure size or the native call rejects the data.
            placement.length = Marshal.SizeOf(typeof(WindowPlacementData));
            placement.flags = 0;     // Windows 7 has no flags set.
            // A window saved while minimized is brought back in normal state so it does not reopen
            // minimized.
            placement.showCmd = (config.ShowCmd == SW_SHOWMINIMIZED) ? SW_SHOWNORMAL : config.ShowCmd; // If window was saved while minimized, restore the original state mazimized/normal.
            placement.minPosition.X = config.MinPosX;
            placement.minPosition.Y = config.MinPosY;
            placement.maxPosition.X = config.MaxPosX;
            placement.maxPosition.Y = config.MaxPoxY;
            placement.normalPosition.Left = config.NormalPosLeft;
            placement.normalPosition.Bottom = config.NormalPosBottom;
            placement.normalPosition.Right = config.NormalPosRight;
            placement.normalPosition.Top = config.NormalPosTop;

            // The return value is ignored; a rejected placement leaves the window where it is
            // without a log entry.
            NativeMethods.SetWindowPlacement(windowHandle, ref placement);
         }
         catch (Exception ex)
         {
            s_Log.LogWarning(String.Format("SetPlacement - Failed with exception {0}.", ex.ToString()));
         }
      }

      /// <summary>
      /// Retrieves the show state and the restored, minimized, and maximized positions of a window.
      /// </summary>
      /// <param name="windowHandle">Handle to the window.</param>
      /// <param name="config">Window Placement configuration interface.</param>
      public static void GetPlacement(IntPtr windowHandle, IWindowPlacementConfig config)
      {
         try
         {
            WindowPlacementData placement = new WindowPlacementData();
            // Copies every field into config and marks it valid; the stored length and flags are
            // not used again when restoring, which recomputes length and forces flags to 0.
            NativeMethods.GetWindowPlacement(windowHandle, out placement);

            config.IsValid = true;
            config.Length = placement.length;
            config.Flags = placement.flags;
            config.ShowCmd = placement.showCmd;
            config.MinPosX = placement.minPosition.X;
            config.MinPosY = placement.minPosition.Y;
            config.MaxPosX = placement.maxPosition.X;
            config.MaxPoxY = placement.maxPosition.Y;
            config.NormalPosLeft = placement.normalPosition.Left;
            config.NormalPosBottom = placement.normalPosition.Bottom;
            config.NormalPosRight = placement.normalPosition.Right;
            config.NormalPosTop = placement.normalPosition.Top;
         }
         catch (Exception ex)
         {
            s_Log.LogWarning(String.Format("GetPlacement - Failed with exception {0}.", ex));
         }
      }

      /// <summary>
      /// Sets the restore position of a window.
      /// </summary>
      /// <param name="window">The Window to restore.</param>
      /// <param name="config">Window Placement configuration interface.</param>
      public static void SetPlacement(Window window, IWindowPlacementConfig config)
      {
         try
         {
            SetPlacement(new WindowInteropHelper(window).Handle, config);
         }
         catch (Exception ex)
         {
            s_Log.LogWarning(String.Format("SetPlacement - Failed with exception {0}.", ex));
         }
      }

      /// <summary>
      /// Retrieves the show state and the restored, minimized, and maximized positions of the Main Window.
      /// </summary>
      /// <param name="config">Window Placement configuration interface.</param>
      public static void GetPlacement(IWindowPlacementConfig config)
      {
         try
         {
            // Without a main window, e.g. during shutdown, nothing is saved and the previous
            // config stays as it was.
            Window window = System.Windows.Application.Current.MainWindow;
            if(window == null)
            {
               return;
            }

            GetPlacement(new WindowInteropHelper(window).Handle, config);
         }
         catch (Exception ex)
         {
            s_Log.LogWarning(String.Format("GetPlacement - Failed with exception {0}.", ex));
         }
      }

      /// <summary>
      /// Show-state values used by the Win32 window placement API.
      /// </summary>
      private const int SW_SHOWNORMAL = 1;
      private const int SW_SHOWMINIMIZED = 2;

      private static class NativeMethods
      {
         [DllImport("user32.dll", SetLastError = false)]
         public static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacementData lpwndpl);

         [DllImport("user32.dll", SetLastError = false)]
         public static extern bool GetWindowPlacement(IntPtr hWnd, out WindowPlacementData lpwndpl);
      }
   }
}
