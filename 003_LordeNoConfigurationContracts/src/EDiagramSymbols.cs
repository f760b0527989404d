/*
 * Marker shapes for diagram points, both filled and unfilled. None is the default.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EDiagramSymbols
	{
		None,
		Square,
		SquareUnfilled,
		Circle,
		CircleUnfilled,
		Cross,
		Plus,
		Rhombi,
		RhombiUnfilled,
		Triangle,
		TriangleUnfilled
	}
}
