/*
 * Measurement export layout: diagram width and height in ints, plus enum choices for x axis,
 * legend, overview, diagnostics and time range.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IMeasurementExportConfig
	{
        int DiagramWidth { get; set; }
        int DiagramHeight { get; set; }
        EMeasurementExportXAxis XAxis { get; set; }
        EMeasurementExportLegend Legend { get; set; }
        EMeasurementExportOverview Overview { get; set; }
        EMeasurementExportDiagnostics Diagnostics { get; set; }
        EMeasurementExportTimeRange TimeRange { get; set; }
        void Initialize(IMeasurementExportConfig master);
	}
}
