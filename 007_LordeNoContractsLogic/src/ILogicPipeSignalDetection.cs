/*
 * Pipe signal detection settings: a usage plus absolute and relative thresholds.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicPipeSignalDetection : IEditState
	{
		ITransmitterValue<EUsage> Usage { get; }
		ITransmitterValue ThresholdAbsolute { get;  }
		ITransmitterValue ThresholdRelative { get; }
	}
}
