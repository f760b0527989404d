/*
 * Export x-axis choices: LastDiagram, AllDiagrams or None. LastDiagram is the default.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EMeasurementExportXAxis
	{
		LastDiagram,
		AllDiagrams,
		None
	}
}
