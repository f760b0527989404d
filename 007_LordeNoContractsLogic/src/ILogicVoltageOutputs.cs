/*
 * Exposes the voltage outputs as a mutable list of ILogicCurrVoltFreqOutput entries.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicVoltageOutputs : IEditState
	{
		IList<ILogicCurrVoltFreqOutput> VoltageOutputs { get; }
	}
}
