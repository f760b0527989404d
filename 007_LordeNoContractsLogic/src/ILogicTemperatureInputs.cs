/*
 * Exposes the temperature inputs as a mutable list.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicTemperatureInputs : IEditState
	{
		IList<ILogicTemperatureInput> TemperatureInputs { get; }
	}
}
