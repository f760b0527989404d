/*
 * Where export diagnostics go: Right, Bottom or None. Right is zero and the default.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EMeasurementExportDiagnostics
	{
		Right,
		Bottom,
		None
	}
}
