/*
 * Names a measurement point and its task, with a settable compare flag and an event when it
 * changes.
 */
using System;

namespace LordeNo.Contracts.Logic.Setup.MeasurementTask
{
	public interface ICompareMeasurementPoint
	{
		string MeasurementPointName { get; }
		string MeasurementTaskName { get; }
		bool IsCompare { get; set; }
		event EventHandler CompareChanged;
	}
}
