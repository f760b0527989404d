/*
 * Exposes the logger setup options as transmitter values: boolean switches for ring buffering,
 * average storing, which extra values are stored and a storage beep, a start-time choice, and the
 * source channel, source and pre- and post-trigger times used for triggered starts.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicLoggerSetup : IEditState
	{
		ITransmitterValue<bool> IsRingBufferEnabled { get; }
		ITransmitterValue<bool> IsAverageStoringEnabled { get; }
		
		ITransmitterValue<bool> IsStoreDiagnosticValuesEnabled { get; }
		ITransmitterValue<bool> IsStoreTotalsEnabled { get; }
		ITransmitterValue<bool> IsStoreKeilTemperatureEnabled { get; }

		ITransmitterValue<bool> IsStorageBeepEnabled { get; }

		ITransmitterValue<ELoggerStartTime> TimeToStartLogger { get; }

	    ITransmitterValue<string> TriggeredLoggerStartSourceChannel { get; } 

		ITransmitterValueString TriggeredLoggerStartSource { get; }

		ITransmitterValue PreTriggerStorageTime { get; }
		ITransmitterValue PostTriggerStorageTime { get; }
	}
}
