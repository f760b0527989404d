/*
 * Scaling for a process output: source and output min/max pairs, pulses per unit, a switch to take
 * the absolute source value, an error mode, a CombiMode setting and an OutputError value.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface IProcessOutputScaling
	{
		ITransmitterValue SourceMin { get; }
		ITransmitterValue SourceMax { get; }
		ITransmitterValue OutputMin { get; }
		ITransmitterValue OutputMax { get; }
		ITransmitterValue PulsesPerUnit { get; }
		ITransmitterValue<bool> TakeAbsoluteSourceValue { get; }
		ITransmitterValue<EErrorModeType> ErrorMode { get; }
		ITransmitterValue<KombiMode> CombiMode { get; }
		ITransmitterValue OutputError { get; }
	}
}
