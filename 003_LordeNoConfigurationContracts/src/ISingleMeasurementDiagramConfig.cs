/*
 * One diagram in a measurement tab: visibility, a size with a minimum size, and two lists, one for
 * series and one for y axes. Each list can be added to fresh or from a master, deleted from, or
 * cleared, through methods spelled Serie and YAxe. Series point to an axis through a string
 * AxisId, the same type as the axis Id.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface ISingleMeasurementDiagramConfig
	{
        bool IsVisible { get; set; }
        double DiagramSize { get; set; }
        double MinDiagramSize { get; set; }
        IList<IDiagramSeriesConfig> Series { get; }
        IList<IDiagramYAxisConfig> YAxes { get; }
        bool IsAxesConfigurationSelected { get; set; }
        IDiagramSeriesConfig AddNewSerie();
        IDiagramSeriesConfig AddNewSerie(IDiagramSeriesConfig master);
        bool DeleteSerie(IDiagramSeriesConfig diagramSeriesConfig);
        void ClearSeries();
        IDiagramYAxisConfig AddNewYAxe();
        IDiagramYAxisConfig AddNewYAxe(IDiagramYAxisConfig master);
        bool DeleteYAxe(IDiagramYAxisConfig diagramYAxisConfig);
        void ClearYAxes();
        void Initialize(ISingleMeasurementDiagramConfig master);
	}
}
