/*
 * Threshold settings: a usage plus upper and lower limits for front and back.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicThresholds : IEditState
	{
		ITransmitterValue<EUsage> Usage { get; }
		ITransmitterValue FrontUpper { get; }
		ITransmitterValue FrontLower { get; }
		ITransmitterValue BackUpper { get; }
		ITransmitterValue BackLower { get; }
	}
}
