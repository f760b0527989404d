/*
 * Groups process outputs into five kind-specific sections, with an AllProcessOutputs sequence for
 * callers that need them together.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicProcessOutputs : IEditState
	{
		IEnumerable<ILogicProcessOutput> AllProcessOutputs { get; }

		ILogicBinaryOutputs BinaryOutputs { get; }
		ILogicMultiFunctionalOutputs MultiFunctionalOutputs { get; }
		ILogicCurrentOutputs CurrentOutputs { get; }
		ILogicFrequencyOutputs FrequencyOutputs { get; }
		ILogicVoltageOutputs VoltageOutputs { get; }
	}
}
