/*
 * Compare-trend tab settings: expansion flags, a string of active channels, and an ordered list of
 * trend diagrams. Diagrams can be added fresh or from a master, deleted one at a time with a bool
 * result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IDiagnosticsViewCompareTrendConfig
	{
		bool IsInspectionExpanded { get; set; }
        bool IsConfigurationExpanded { get; set; }
        string ActiveChannels { get; set; }
        IList<ICompareTrendDiagramConfig> Diagrams { get; }
        ICompareTrendDiagramConfig AddNewDiagram();
        ICompareTrendDiagramConfig AddNewDiagram(ICompareTrendDiagramConfig master);
        bool DeleteDiagram(ICompareTrendDiagramConfig compareTrendDiagramConfig);
        void ClearDiagrams();

        void Initialize(IDiagnosticsViewCompareTrendConfig master);
	}
}
