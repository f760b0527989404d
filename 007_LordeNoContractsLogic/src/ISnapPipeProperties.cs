/*
 * Pipe snapshot: wall material name, outer diameter and wall thickness with units.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISnapPipeProperties
	{
		ISnapProperty<string> WallMaterial { get; }
		ISnapProperty OuterDiameter { get; }
		ISnapProperty WallThickness { get; }
	}
}
