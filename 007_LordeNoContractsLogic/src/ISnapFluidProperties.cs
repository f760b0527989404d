/*
 * Fluid snapshot: a text name plus temperature and sound speed with units.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISnapFluidProperties
	{
		ISnapProperty<string> FluidName { get; }
		ISnapProperty FluidTemperature { get; }
		ISnapProperty Soundspeed { get; }
	}
}
