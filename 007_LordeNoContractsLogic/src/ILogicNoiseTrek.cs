/*
 * Configures NoiseTrek with a usage and a mode plus four untyped transmitter values for switching
 * between transit time and NoiseTrek and for checking.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicNoiseTrek : IEditState
	{
		ITransmitterValue<EUsage> Usage { get; }
		ITransmitterValue<ENoiseTrekMode> NoiseTrekMode { get; }

		ITransmitterValue TransitTimeToNoiseTrek { get; }

		ITransmitterValue NoiseTrekToTransitTime { get; }

		ITransmitterValue CheckTransitTime { get; }

		ITransmitterValue KeepCheckingTime { get; }
	}
}
