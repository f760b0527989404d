/*
 * One point of a sampled signal: a time and a signal value, both doubles.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISignalSample
	{
		double Time { get; }
		double Signal { get; }
	}
}
