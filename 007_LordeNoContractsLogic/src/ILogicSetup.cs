/*
 * Root of the editable setup: it gives access to global settings, measurement tasks, process
 * inputs and outputs, definitions and calibration samples, and lists channel names by kind and by
 * active or inactive state. Apply, Undo and Save act on the setup as a whole, and lookup methods
 * map a channel or calculation channel id to its task, point, alarms or primary measure.
 * SetupChanged and SetupValueChanged are separate events for listeners.
 */
using System;
using System.Collections.Generic;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicSetup : IEditState
	{
		ILogicAnalyticCalibrationSampleContainer AnalyticCalibrationSampleContainer { get; }
		ILogicGlobalSettings GlobalSettings { get; }
		ILogicMeasurementTasks MeasurementTasks { get; }

		IEnumerable<string> AllChannelsNames { get; }
		IEnumerable<string> AllActiveChannelsNames { get; }

		IEnumerable<string> PhysicalChannelsNames { get; }
		IEnumerable<string> AllActivePhysicalChannelNames { get; }
		IEnumerable<string> AllInactivePhysicalChannelNames { get; }

		IEnumerable<string> UltraSonicChannelsNames { get; }
		IEnumerable<string> AllActiveUltraSonicChannelsNames { get; }
		IEnumerable<string> AllInactiveUltraSonicChannelsNames { get; }

		IEnumerable<string> RefractometerChannelsNames { get; }
		IEnumerable<string> AllActiveRefractometerChannelsNames { get; }
		IEnumerable<string> AllInactiveRefractometerChannelsNames { get; }

		IEnumerable<string> CalculationChannelsNames { get; }
		IEnumerable<string> AllActiveCalculationChannelsNames { get; }
		IEnumerable<string> AllInactiveCalculationChannelsNames { get; }

		IEnumerable<string> ProcessInputsNames { get; }

        ILogicProcessInputs ProcessInputs { get; }
		ILogicProcessOutputs ProcessOutputs { get; }
		ILogicDefinitions LogicDefinitions { get; }

		ITransmitterValue<bool> IsHpiMeasure { get; }

		int RealPhysicalChannelsCount { get; }
		uint UnusedPhysicalChannelsCount { get; }

		bool IsReadOnly { get; }

		ITransmitterUnitSelector UnitSelector { get; }

		void Apply();
		void Undo();
		/// <summary>
		/// Save reports success as a bool for the given file name, while Apply and Undo return
		/// nothing.
		/// </summary>
		bool Save(string fileName);

		ILogicMeasurementTask GetMeasurementTaskForCalculationChannel(string calculationChannelId);
		/// <summary>
		/// The general lookup returns the base point type; the two typed lookups below return
		/// ultrasonic or refractometer points for a channel id.
		/// </summary>
		ILogicMeasurementPoint GetMeasurementPointForChannel(string channelId);
        ILogicUltraSonicMeasurementPoint GetUltraSonicMeasurementPointForChannel(string channelId);
	    ILogicRefractometerMeasurementPoint GetRefractometerMeasurementPointForChannel(string channelId);
		ILogicCalculationChannel GetLogicCalculationChannel(string channelId);

        IEnumerable<ILogicAlarm> GetAlarmsForGivenChannelId(string channelId);
        ELoggerCol GetPrimaryMeasure(string channelId);

		event EventHandler SetupChanged;
		event EventHandler SetupValueChanged;
    }
}
