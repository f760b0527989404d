/*
 * A user-defined measured value described by a name, a unit text and a display precision.
 */
namespace LordeNo.Contracts.Logic
{
	public interface IMeasureUserValue
	{
		ITransmitterValueString Name { get; }
		ITransmitterValueString Unit { get; }
		ITransmitterValue<uint> Precision { get; }
	}
}
