/*
 * Temperature sensor setup: a sensor type and an offset value that a flag switches on or off.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ITemperatureSensor
	{
		ITransmitterValue<ETemperatureSensorType> Type { get; }
		ITransmitterValue<bool> OffsetIsEnabled { get; }
		ITransmitterValue OffsetValue { get; }
	}
}
