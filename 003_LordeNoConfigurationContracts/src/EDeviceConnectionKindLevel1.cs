/*
 * First-level device choice. Galriro is zero and so is the default value.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EDeviceConnectionKindLevel1
	{
		Galriro,
		GalriroX2
	}
}
