/*
 * Pairs serial output options with the DSP signal snap settings.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicSerialOutputAndDSP : IEditState
	{
		ISerialOutputOptions SerialOutputOptions { get; }
		IDspSignalSnap DspSignalSnap { get; }
	}
}
