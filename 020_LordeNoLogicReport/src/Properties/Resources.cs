using System.Drawing;
using System.IO;

namespace LordeNo.Logic.Report.Properties
{
    /// <summary>
    /// The report's resources, embedded from Resources/: the logo (a blank placeholder picture) and the ISO 12242
    /// uncertainty template (a plain workbook holding the sheets and named cells the report fills).
    /// </summary>
    internal static class Resources
    {
        internal static Image TELVETIALogo
        {
            get { return Image.FromStream(new MemoryStream(Read("TELVETIALogo.png"))); }
        }

        internal static byte[] ISO12242_uncertainty_analysis_MultiPath_02
        {
            get { return Read("ISO12242_uncertainty_analysis_MultiPath_02.xls"); }
        }

        private static byte[] Read(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("LordeNo.Logic.Report.Resources." + name))
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
