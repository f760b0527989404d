/*
 * Time range whose ends are set singly or together via Set, with RangeChanged.
 */
using System;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicRange
	{
		DateTime StartTime { get; set; }
		DateTime EndTime { get; set; }

		event EventHandler RangeChanged;

		void Set(DateTime startTime, DateTime endTime);

	}
}
