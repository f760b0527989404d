/*
 * Holds the start-measure mode and a companion boolean, plus a usage value named TurbolenceMode.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicModes : IEditState
	{
		ITransmitterValue<EStartMeasureMode> StartMeasureMode { get; }
		ITransmitterValue<bool> IsOnlyThisStartMeasureMode { get; }
		ITransmitterValue<EUsage> TurbolenceMode { get; }
	}
}
