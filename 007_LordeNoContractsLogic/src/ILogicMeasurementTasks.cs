/*
 * Keeps the measurement task list; Add returns nothing, Remove returns a bool, and
 * MeasurementTasksChanged signals list changes.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicMeasurementTasks : IEditState
	{
		IEnumerable<ILogicMeasurementTask> MeasurementTasks { get; }

		void Add();
		bool Remove(ILogicMeasurementTask measurementTask);

		event EventHandler MeasurementTasksChanged;
	}
}
