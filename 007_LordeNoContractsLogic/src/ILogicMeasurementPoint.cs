/*
 * Describes one measurement point: its name, its task and task index, the measurement and fluid
 * section, physical channel type, input linkages, calculation channel, the physical channels it
 * uses, and the points it is compared with.
 */
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicMeasurementPoint : ILogicChannel, IEditState
	{
		string Name { get; }
		int MeasurementTaskIndex { get; }
		ILogicMeasurementTask MeasurementTask { get; }

		
		ILogicMeasurementAndFluid MeasurementAndFluid { get; }
		EPhysicalChannelType Type { get; }
		ILogicInputLinkages InputLinkages { get; }
		ILogicCalculationChannel CalculationChannel { get; }
		
		IEnumerable<string> UsedPhysicalChannels { get; }
		IEnumerable<ILogicMeasurementPoint> CompareSets { get; }
		IEnumerable<ICompareMeasurementPoint> CompareMeasurementPoints { get; }

		void StartMatching();
	}
}
