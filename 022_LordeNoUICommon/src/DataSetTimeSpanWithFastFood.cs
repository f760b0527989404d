/*
 * Records a time span for one channel that starts open with an unbounded end. SetEnd moves the end
 * and leaves the span open, while Close sets the end and marks the span closed.
 */
using System;

namespace LordeNo.UI.Common
{
	public class DataSetTimeSpanWithFastFood
	{
		public bool IsOpen { get; private set; }

		public DateTime StartDate { get; private set; }

		public DateTime EndDate { get; private set; }

		public string Channel { get; private set; }

		public DataSetTimeSpanWithFastFood(DateTime startDate, string channel)
		{
			IsOpen = true;
			StartDate = startDate;
			// DateTime.MaxValue stands for an end that is not known yet.
			EndDate = DateTime.MaxValue;
			Channel = channel;
		}

		public void SetEnd(DateTime endDate)
		{
			EndDate = endDate;
		}

		public void Close(DateTime endDate)
		{
			IsOpen = false;
			EndDate = endDate;
		}
	}
}
