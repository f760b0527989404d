/*
 * Min/max pairs for an input range and a measured range, plus an error detection switch and an
 * error value.
 */
namespace LordeNo.Contracts.Logic
{
	public interface IProcessInputScaling
	{
		ITransmitterValue InputMin { get; }
		ITransmitterValue InputMax { get; }
		ITransmitterValue MeasureMin { get; }
		ITransmitterValue MeasureMax { get; }
		ITransmitterValue<bool> IsErrorDetection { get; }
		ITransmitterValue ErrorValue { get; }
	}
}
