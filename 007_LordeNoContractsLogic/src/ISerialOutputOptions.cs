/*
 * Boolean switches for serial output: spacing, comma as decimal point, tab as column separator,
 * date and time, and logged values via fieldbus.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISerialOutputOptions : IEditState
	{
		ITransmitterValue<bool> UseNoSpaceCharacters { get; }
		ITransmitterValue<bool> UseCommaAsDecimalPoint { get; }
		ITransmitterValue<bool> UseTabulatorAsColumnSeparator { get; }
		ITransmitterValue<bool> IsSendDateAndTime { get; }
		ITransmitterValue<bool> IsSendLoggedValuesViaFieldbus { get; }
	}
}
