/*
 * Adds the pipe wall calibration material name to the channel velocity calibration contract.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicPipeCalibration : ILogicChannelVelocityCalibration, IEditState
	{
		ITransmitterValue<string> PipeWallCalibrationMaterial { get; }
	}
}
