/*
 * Placement of the export overview: Top, Bottom or None. Top is the default.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EMeasurementExportOverview
	{
		Top,
		Bottom,
		None
	}
}
