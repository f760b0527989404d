/*
 * Combines the channel measure, three type choices, the selected fluid and working point, plus a
 * method that returns the name for a given fluid.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicMeasurementAndFluid : IEditState
	{
		ILogicChannelMeasure Measure { get; }

		ITransmitterValue<ETransducerLocation> TransducerLocation { get; }
		ITransmitterValue<EHeatingCoolingType> HeatingCoolingType { get; }
		ITransmitterValue<EExtendedWaveInjectorType> WaveInjectorType { get; }

		ILogicSelectedFluid SelectedFluid { get; }
		ILogicWorkingPoint WorkingPoint { get; }

		string GetFluidName(ILogicSelectableFluid fluid);
	}
}
