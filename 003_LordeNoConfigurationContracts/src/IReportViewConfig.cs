/*
 * Report view settings: tab and panel state, header details with an option to keep them, sensor
 * and coupling strings, and remarks. It also holds export, auto-open and embed flags, plus
 * sub-sections for recent headers, compare reports and uncertainty reports. There are three
 * get-only lists: diagram page diagrams, disturbances and measuring points. Each list follows the
 * same pattern of add fresh, add from a master, delete with a bool result, and clear.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IReportViewConfig
	{
        bool IsConfigurationExpanded { get; set; }
        int SelectedTab { get; set; }
        int SelectedConfigTab { get; set; }
        IHeaderDetails HeaderInfos { get; }
        bool KeepHeaderDetails { get; set; }
        string WICoupling { get; set; }
        string TemperatureSensor { get; set; }
        string PressureSensor { get; set; }
        string Remarks { get; set; }
        /// <summary>
        /// Each of the two summary charts is a pair of settings: an include flag and the logger
        /// column that chart uses.
        /// </summary>
        bool IncludeSummaryChart1 { get; set; }
        uint SummaryChart1LoggerCol { get; set; }
        bool IncludeSummaryChart2 { get; set; }
        uint SummaryChart2LoggerCol { get; set; }
	    bool ShowFirstSnapOnSummaryPage { get; set; }
        bool ExportData { get; set; }
        bool AutoOpenReport { get; set; }
        bool EmbedOriginalData { get; set; }
        IList<IDiagramPageDiagram> DiagramPageDiagrams { get; }
        IList<IDisturbance> Disturbances { get; }
        IList<IMeasuringPoint> MeasuringPoints { get; }
        ILeastRecentlyUsedHeaderDetails LeastRecentlyUsedHeaderInfos { get; }
        ICompareReportConfig CompareReportConfig { get; }
        IUncertaintyReportConfig UncertaintyReportConfig { get; }
        IDiagramPageDiagram AddNewDiagramPageDiagram();
        IDiagramPageDiagram AddNewDiagramPageDiagram(IDiagramPageDiagram master);
        bool DeleteDiagramPageDiagram(IDiagramPageDiagram diagramPageDiagram);
        void ClearDiagramPageDiagrams();
        IDisturbance AddNewDisturbance();
        IDisturbance AddNewDisturbance(IDisturbance master);
        bool DeleteDisturbance(IDisturbance disturbance);
        void ClearDisturbances();
        IMeasuringPoint AddNewMeasuringPoint();
        IMeasuringPoint AddNewMeasuringPoint(IMeasuringPoint master);
        bool DeleteMeasuringPoint(IMeasuringPoint measuringPoint);
        void ClearMeasuringPoints();
        void Initialize(IReportViewConfig master);
	}
}
