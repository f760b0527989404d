/*
 * Groups process inputs into four kind-specific sections, plus a combined AllProcessInputs
 * sequence.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicProcessInputs : IEditState
	{
		IEnumerable<ILogicProcessInput> AllProcessInputs { get; }

		ILogicBinaryInputs BinaryInputs { get; }
		ILogicCurrentInputs CurrentInputs { get; }
		ILogicTemperatureInputs TemperatureInputs { get; }
		ILogicVoltageInputs VoltageInputs { get; }
	}
}
