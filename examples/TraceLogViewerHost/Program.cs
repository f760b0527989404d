using System;
using System.Windows.Forms;
using GardeVik.Tools.TraceLog;

namespace TraceLogViewerHost
{
    /// <summary>
    /// Logs through Source. The first record reaches Trace, whose listeners from App.config open
    /// the viewer window; the program ends when that window is closed.
    /// </summary>
    static class Program
    {
        private static readonly Source s_Source = new Source("Example");

        [STAThread]
        static void Main()
        {
            s_Source.LogInformation("Host started.");
            s_Source.LogWarning("Tank level low.");
            s_Source.LogError("Valve stuck.");
            Application.Run(Application.OpenForms[0]);
        }
    }
}
