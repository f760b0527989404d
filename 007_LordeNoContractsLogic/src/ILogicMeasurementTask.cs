/*
 * Models one measurement task: it lists its measurement points, also split into ultrasonic and
 * refractometer kinds, and its calculation channels, and carries the task type pair and the unit
 * choices for rates and totals. Adding or removing points, calculation channels and sensors is
 * done through its methods, and events report point changes and whether configuring the task
 * failed or succeeded.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicMeasurementTask : IEditState
	{
		IMeasurementTaskDefinitions MeasurementTaskDefinitions { get; }
		IEnumerable<ILogicMeasurementPoint> MeasurementPoints { get; }
		IEnumerable<ILogicUltraSonicMeasurementPoint> UltraSonicMeasurementPoints { get; }
		IEnumerable<ILogicRefractometerMeasurementPoint> RefractometerMeasurementPoints { get; }
		IEnumerable<ILogicCalculationChannel> CalculationChannels { get; }
		int Index { get; }

		ITransmitterValue<EPrimaryMeasurementTaskType> PrimaryMeasurementTaskType { get; }
		ITransmitterValue<EPrimaryResultId> SecondaryMeasurementTaskType { get; }

		ITransmitterValue<uint> SoundSpeedUnit { get; }
		ITransmitterValue<uint> FlowVelocityUnit { get; }
		ITransmitterValue<uint> VolumeFlowUnit { get; }
		ITransmitterValue<uint> MassFlowUnit { get; }
		ITransmitterValue<uint> HeatFlowUnit { get; }

		ITransmitterValue<uint> VolumeFlowTotalUnit { get; }
		ITransmitterValue<uint> MassFlowTotalUnit { get; }
		ITransmitterValue<uint> HeatFlowTotalUnit { get; }

		ITransmitterValue<bool> IsHpiMeasure { get; }

		uint UnusedSensorsCount { get; }

		bool AddUltrasonicMeasurementPoint();
		bool AddRefractometerMeasurementPoint();
		bool RemoveMeasurementPoint(ILogicMeasurementPoint measurementPoint);

		bool AddCalculationChannel(string channelId);
		bool RemoveCalculationChannel(ILogicCalculationChannel calculationChannel);

		/// <summary>
		/// The callback receives the detected AddSensorConflicts and returns the chosen
		/// EAddSensorConflictResolution; the overall outcome comes back as an
		/// EAddSensorOperationResult rather than the bool used by the other add and remove methods.
		/// </summary>
		EAddSensorOperationResult AddSensorToMeasurementPoint(ILogicMeasurementPoint measurementPoint, string sensorId, Func<AddSensorConflicts, EAddSensorConflictResolution> conflictCallback);
		bool RemoveSensorFromMeasurementPoint(ILogicMeasurementPoint measurementPoint, string sensorId);

		event EventHandler MeasurementPointsChanged;

		event EventHandler<PrimaryMeasurementTaskTypeEventArgs> ConfigureMeasurementTaskFailed;
		event EventHandler ConfigureMeasurementTaskSuccess;
	}
}
