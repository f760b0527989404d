/*
 * Trigger settings for a process input: an enable flag, a condition, a value with hysteresis, a
 * window center and width, and a glitch interval.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface IProcessInputTrigger
	{
		ITransmitterValue<bool> IsEnabled { get; }
		ITransmitterValue<ETriggerCondition> Condition { get; }
		ITransmitterValue Value { get; }
		ITransmitterValue Hysteresis { get; }
		ITransmitterValue WindowCenter { get; }
		ITransmitterValue WindowWidth { get; }
		ITransmitterValue GlitchInterval { get; }
	}
}
