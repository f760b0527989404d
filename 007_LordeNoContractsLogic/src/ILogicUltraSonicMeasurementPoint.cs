/*
 * Combines measurement point, channel and edit state, and adds pipe-and-transducer and
 * further-settings groups.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicUltraSonicMeasurementPoint : ILogicMeasurementPoint, ILogicChannel, IEditState
	{
		ILogicPipeAndTransducers PipeAndTransducers { get; }
		ILogicFurtherSettings FurtherSettings { get; }
	}
}
