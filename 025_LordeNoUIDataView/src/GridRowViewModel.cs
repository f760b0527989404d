/*
 * Represents one data-grid row: an index, a formatted date, a trigger label taken from an optional
 * gap type, and one cell per measurement series appended through AddCol.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.UI.Common;

namespace LordeNo.UI.DataView
{
	public class GridRowViewModel
	{
		public GridRowViewModel(int index, DataSetGapType? gapType, string date)
		{
			Index = index;
			Date = date;
			Trigger = string.Empty;
			// A null gap, or any gap type other than NoData and RestartWithoutReset, leaves
			// Trigger empty.
			if(gapType != null)
			{
				switch (gapType)
				{
					case DataSetGapType.NoData:
						Trigger = Localization.UI.UI.DataViewTriggerTrigger;
						break;
					case DataSetGapType.RestartWithoutReset:
						Trigger = Localization.UI.UI.DataViewTriggerRestart;
						break;
				}
			}

			VariableColumns = new List<GridRowQuantityViewModel>();
		}

		public int Index { get; private set; }
		public string Trigger { get; private set; }
		public string Date { get; private set; }

		public List<GridRowQuantityViewModel> VariableColumns { get; private set; }

		public void AddCol(string value, string longValue, ELogValueState state, ELoggerCol loggerCol, GPP gpp)
		{
			GridRowQuantityViewModel gridRowQuantityViewModel = new GridRowQuantityViewModel(state, value, longValue, loggerCol, gpp);
			// Cells keep the order of the AddCol calls, so column order follows the order in which
			// the caller adds series.
			VariableColumns.Add(gridRowQuantityViewModel);
		}

		public string ColDataForCopy
		{
			get
			{
				// Joins the index, the date and each cell's short value with semicolons. For
				// example, index 3, date D and values 1.5 and n/a give "3;D;1.5;n/a". With no
				// cells the text ends in "3;D;".
				string[] stringList = new string[] { Index.ToString(), ";", Date, ";", string.Join(";", VariableColumns.Select(oneElem => oneElem.Value)) };
				return string.Concat(stringList);
			}
		}
	}
}
