/*
 * A usage setting with separate unit-bearing positive and negative values.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface IUsagePosiveNegativeValues : IEditState
	{
		ITransmitterValue<EUsage> Usage { get; }
		ITransmitterValue PositiveValues { get; }
		ITransmitterValue NegativeValues { get; }
	}
}
