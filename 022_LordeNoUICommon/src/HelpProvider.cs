using System;
using System.Diagnostics;
using System.IO;
using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Opens the program's help (host: the help command of the main window). The tree names no help file and
    /// ships none: the help is taken to be the edition's help file beside the program, named like the edition's
    /// assembly ("LordeNo Reader" or "LordeNo", as the edition icons name them).
    /// </summary>
    public static class HelpProvider
    {
        private static readonly Source s_Log = new Source("UI.Common.HelpProvider");

        public static void ShowHelp(bool isReader)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, isReader ? "LordeNo Reader.chm" : "LordeNo.chm");
            if (!File.Exists(path))
            {
                s_Log.LogWarning("ShowHelp - No help file " + path);
                return;
            }

            // Opened with the viewer Windows associates with the file.
            using (Process.Start(path))
            {
            }
        }
    }
}
