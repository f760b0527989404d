/*
 * Drawing settings for one diagram series. They cover the channel and logger column, the y axis
 * named by the string AxisId, line stroke and color, and symbol shape, color and size.
 */
using System.Windows.Media;

namespace LordeNo.Configuration.Contracts
{
	public interface IDiagramSeriesConfig
	{
        bool Show { get; set; }
        string Channel { get; set; }
        uint PropertyLoggerColId { get; set; }
        string AxisId { get; set; }
        bool Quality { get; set; }
        int LineStroke { get; set; }
        Color LineColor { get; set; }
        EDiagramSymbols Symbol { get; set; }
        Color SymbolColor { get; set; }
        double SymbolSize { get; set; }
        void Initialize(IDiagramSeriesConfig master);
	}
}
