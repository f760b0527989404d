/*
 * Storage choices for one channel id: logging and serial output switches.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicStorageOptions : IEditState
	{
		string ChannelId { get; }
		ITransmitterValue<bool> IsLogging { get; }
		ITransmitterValue<bool> IsSerialOut { get; }
	}
}
