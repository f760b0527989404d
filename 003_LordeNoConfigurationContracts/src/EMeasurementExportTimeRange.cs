/*
 * Placement of the export time range: Top, Bottom or None. Top is the default.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EMeasurementExportTimeRange
	{
		Top,
		Bottom,
		None
	}
}
