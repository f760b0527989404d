/*
 * Legend styles for export. Auto is zero, so it is the default.
 */
namespace LordeNo.Configuration.Contracts
{
    public enum EMeasurementExportLegend
    {
        Auto,
		Compact,
		Channels,
		Quantities,
        None
    }
}
