/*
 * Lists six special measurement options, each a usage choice exposed as a transmitter value.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicSpecialMeasurement : IEditState
	{
		ITransmitterValue<EUsage> GainDamping { get; }
		ITransmitterValue<EUsage> SoundspeedToTemperature { get; }
		ITransmitterValue<EUsage> WindowAdjustment { get; }
		ITransmitterValue<EUsage> SiCnr { get; }
		ITransmitterValue<EUsage> TlMaxMean { get; }
		ITransmitterValue<EUsage> TransmitterEnergyFixedHi { get; }
	}
}
