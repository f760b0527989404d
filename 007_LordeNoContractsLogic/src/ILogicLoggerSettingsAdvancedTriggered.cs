/*
 * Describes sending after a trigger through three transmitter values: a mode, a protocol, and
 * string content labelled MQTT.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicLoggerSettingsAdvancedTriggered : IEditState
	{
		ITransmitterValue<ESendAfterTriggerMode> SendAfterTriggerMode { get; }
		ITransmitterValue<ESendAfterTriggerProtocol> SendAfterTriggerProtocol { get; }
		ITransmitterValue<string> MQTTContent { get; }
	}
}
