/*
 * Totalizer settings with edit state: display precision and a flag for whether it is the default,
 * an increment timeout, and a set of boolean options for recall, wrapping, volume and heat
 * totalizing, and display.
 */
using LordeNo.Contracts.DataProvider;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicTotalizer : IEditState
	{
		ITransmitterValue<uint> PrecisionDigits { get; }
		ITransmitterValue<bool> IsDefaultPrecision { get; }
		/// <summary>
		/// This is a plain ITransmitterValue, so it holds a double with a unit, unlike the typed
		/// flags around it.
		/// </summary>
		ITransmitterValue IncrementTimeout { get; }
		ITransmitterValue<bool> IsFactoryDefaultIncrementTimeout { get; }
		ITransmitterValue<bool> IsRecallLastValuesEnabled { get; }
		ITransmitterValue<bool> IsWrappingValuesEnabled { get; }
		ITransmitterValue<bool> IsVolumeAndHeatTotalizingEnabled { get; }
		ITransmitterValue<bool> IsShowDifferenceEnabled { get; }
		ITransmitterValue<bool> IsShowTotalsOnLowerDisplayLineEnabled { get; }
		ITransmitterValue<bool> IsAutoToggleEnabled { get; }
	}
}
