/*
 * The two orientation values for an axis are Left and Right.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EAxisOrientation
	{
		Left,
		Right
	}
}
