/*
 * A selectable library fluid that links to an 'other' fluid entry and calculates fallback values
 * on request.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicSelectableFluid : ILibraryFluid, IMedium
	{
		ILogicOtherFluid OtherFluid { get; }

		IFluidFallbackValues CalculateFallbackValues();

		bool HasGasComprCoef { get; }
	}
}
