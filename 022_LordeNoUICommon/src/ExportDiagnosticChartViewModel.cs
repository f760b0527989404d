/*
 * Wraps a diagnostic diagram, a copied list of image context entries and export sizes computed
 * from a width and height, so that an export control can render them. Each copy or bitmap call
 * builds a new ExportDiagnosticChartControl from this view model. It passes on the size given to
 * that call.
 */
using System.Collections.Generic;

namespace LordeNo.UI.Common
{
    public class ExportDiagnosticChartViewModel : ViewModelBase
    {
        public ExportDiagnosticChartViewModel(DiagramConfigDiagnosticViewModel diagram, int width, int height, IEnumerable<ImageContext> imageContexts)
        : base(string.Empty)
        {
            Diagram = diagram;
            ImageContext = new List<ImageContext>(imageContexts);
            ExportSettings = new ChartExportSizesViewModel();
            // Sizes are computed only here, from the constructor's width and height. After that
            // they change only through the settable ExportSettings.
            ExportSettings.Calculate(width, height);
        }

        public DiagramConfigDiagnosticViewModel Diagram { get; private set; }
        public ChartExportSizesViewModel ExportSettings { get; set; }
        public List<ImageContext> ImageContext { get; private set; }

        public void CopyToClipboard(int width, int height)
        {
            // A new control is built on every call, so nothing is kept between copies.
            var c = new ExportDiagnosticChartControl(this);
            c.CopyToClipboard(width, height);
        }

        public byte[] GetBitmapBytes(int width, int height)
        {
            var c = new ExportDiagnosticChartControl(this);
            return c.GetBitmap(width, height);
        }
    }
}
