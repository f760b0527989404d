/*
 * Exposes the multi-functional outputs as an IList under an editable section.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicMultiFunctionalOutputs : IEditState
	{
		IList<ILogicMultiFunctionalOutput> MultiFunctionalOutputs { get; }
	}
}
