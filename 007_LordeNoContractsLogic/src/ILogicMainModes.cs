/*
 * Lists the main measurement modes as boolean transmitter values, one switch per mode; three of
 * these switch names also appear on the measure settings interface.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicMainModes : IEditState
	{
		ITransmitterValue<bool> IsGasMeasureEnabled { get; }
		ITransmitterValue<bool> IsHpiMeasureEnabled { get; }

		ITransmitterValue<bool> IsConcentrationMeasureEnabled { get; }
		ITransmitterValue<bool> IsWaveInjectorEnabled { get; }
		ITransmitterValue<bool> IsFastFoodModeEnabled { get; }
		ITransmitterValue<bool> IsPigDetectionModeEnabled { get; }
		ITransmitterValue<bool> IsFlowDirectionModeEnabled { get; }
	}
}
