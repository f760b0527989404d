/*
 * Exposes the voltage inputs as a mutable list of current/voltage input entries.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicVoltageInputs : IEditState
	{
		IList<ILogicCurrentVoltageInput> VoltageInputs { get; }
	}
}
