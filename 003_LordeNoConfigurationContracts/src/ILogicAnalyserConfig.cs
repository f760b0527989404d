/*
 * Logic analyser view settings: expansion flags, toggles for volume flow, sound speed, amplitude
 * and chart markers, an auto-deactivate switch and the chart size. Deactivated graphs are kept as
 * a list of channel and column entries, which can be added fresh or from a master, deleted, or
 * cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface ILogicAnalyserConfig
	{
		bool IsInspectionExpanded { get; set; }
        bool IsConfigurationExpanded { get; set; }
        bool ShowVolumeFlow { get; set; }
        bool ShowSoundSpeed { get; set; }
        bool ShowAmplitude { get; set; }
        bool ShowChartMarkers { get; set; }
        bool AutoDeactivateGraphs { get; set; }
        double LogicAnalyserChartSize { get; set; }
        IList<IDeactivatedLogicGraphConfig> DeactivatedLogicGraphs { get; }
        IDeactivatedLogicGraphConfig AddNewDeactivatedLogicGraph();
        IDeactivatedLogicGraphConfig AddNewDeactivatedLogicGraph(IDeactivatedLogicGraphConfig master);
        bool DeleteDeactivatedLogicGraph(IDeactivatedLogicGraphConfig deactivatedLogicGraphConfig);
        void ClearDeactivatedLogicGraphs();
        void Initialize(ILogicAnalyserConfig master);
	}
}
