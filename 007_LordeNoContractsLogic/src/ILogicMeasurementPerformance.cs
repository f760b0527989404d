/*
 * Groups pipe signal detection, Hpi batch detection, modes and NoiseTrek settings as measurement
 * performance sections.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicMeasurementPerformance : IEditState
	{
		ILogicPipeSignalDetection PipeSignalDetection { get; }
		ILogicHpiBatchDetection HpiBatchDetection { get; }
		ILogicModes Modes { get; }
		ILogicNoiseTrek NoiseTrek { get; }
	}
}
