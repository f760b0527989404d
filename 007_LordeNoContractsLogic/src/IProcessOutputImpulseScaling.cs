/*
 * Pulse value and pulse width for an impulse output, both unit-bearing doubles.
 */
namespace LordeNo.Contracts.Logic
{
	public interface IProcessOutputImpulseScaling
	{
		ITransmitterValue PulseValue { get; }
		ITransmitterValue PulseWidth { get; }
	}
}
