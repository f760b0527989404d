/*
 * One report diagram: a flag that picks the primary measurement result instead of ColId, a row
 * count, and table and diagram visibility.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IDiagnosticReportDiagram
	{
        bool ShowPrimaryMeasurementResultNotColId { get; set; }
        uint ColId { get; set; }
        uint Rows { get; set; }
        bool ShowTable { get; set; }
        bool ShowDiagram { get; set; }
        void Initialize(IDiagnosticReportDiagram master);
	}
}
