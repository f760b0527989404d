using System;
using System.Windows.Forms;

namespace GardeVik.Tools.TraceLog
{
    static class Program
    {
        /// <summary>
        /// Standalone start: the form sees its assembly as the entry assembly and listens for
        /// debug strings.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new TraceLogViewerForm());
        }
    }
}
