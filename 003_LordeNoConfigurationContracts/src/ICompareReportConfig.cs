/*
 * Compare report options: five flags that choose which kinds of difference to show, and a string
 * of active diagnostic channels. It also holds a list of diagnostic diagrams, which can be added
 * fresh or from a master, deleted with a bool result, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface ICompareReportConfig
	{
        bool ShowMeasurementTaskDifferences { get; set; }
        bool ShowProcessInputDifferences { get; set; }
        bool ShowProcessOutputDifferences { get; set; }
        bool ShowLibrariesDifferences { get; set; }
        bool ShowDeviceSettingsDifferences { get; set; }
        string DiagnosticActiveChannels { get; set; }
        IList<IDiagnosticReportDiagram> DiagnosticDiagrams { get; }
        IDiagnosticReportDiagram AddNewDiagnosticDiagram();
        IDiagnosticReportDiagram AddNewDiagnosticDiagram(IDiagnosticReportDiagram master);
        bool DeleteDiagnosticDiagram(IDiagnosticReportDiagram diagnosticReportDiagram);
        void ClearDiagnosticDiagrams();

        void Initialize(ICompareReportConfig master);
	}
}
