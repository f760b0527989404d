/*
 * Holds a point in time with a title and tooltip, all set once in the constructor and read-only
 * outside the class.
 */
using System;

namespace LordeNo.UI.Common.ViewModels.Diagrams
{
	public class DateTimeOfInterestViewModel
	{
		public DateTimeOfInterestViewModel(DateTime dateTime, string title, string tooltip)
		{
			DateTime = dateTime;
			Title = title;
			Tooltip = tooltip;
		}

		public DateTime DateTime { get; private set; }

		public String Title { get; private set; }

		public String Tooltip { get; private set; }
	}
}
