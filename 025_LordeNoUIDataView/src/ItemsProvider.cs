/*
 * Supplies data-grid rows on demand. The constructor finds the index span of the first series'
 * sample times that lie inside the data set's selected time range, and FetchCount reports the
 * span's length. FetchRange builds rows for a window of that span, reading every series at the
 * first series' sample index. Each cell's short and long text comes from GetValueString.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using GardeVik.Tools.TraceLog;
using SciChart.Charting.Model.DataSeries;
using LordeNo.Localization;

namespace LordeNo.UI.DataView
{
	public class ItemsProvider : IItemsProvider<GridRowViewModel>
	{
		private static Source s_Log = new Source("ItemsProvider");
		private const string ValueFail = "Fail";
		private const string ValueNotAvailable = "n/a";
		private const string ValueUnknownError = "?";

		private readonly int m_PointCount;
		private readonly int m_FirstPointOffset;
		private readonly IEnumerable<ILogicUserFluid> m_UserFluids;
		private readonly IEnumerable<SeriesOfMeasurementViewModel> m_MeasurementSeries;
		private readonly ObservableCollection<DataSetGapSpan> m_TimesWithoutData;

		public ItemsProvider(DataSetViewModel activeDataSet, IEnumerable<SeriesOfMeasurementViewModel> measurementSeries, ObservableCollection<DataSetGapSpan> timesWithoutData)
		{
			m_MeasurementSeries = measurementSeries;
			m_TimesWithoutData = timesWithoutData;
			m_UserFluids = activeDataSet.DataSet.LogicSetup.LogicDefinitions.Fluids.UserFluids.UserFluids.ToArray();
			// Count and offset stay zero when there is no series or no sample lies in the range,
			// so FetchCount then returns 0.
			m_PointCount = 0;
			m_FirstPointOffset = 0;

			var firstSeries = m_MeasurementSeries.FirstOrDefault();
			if(firstSeries == null)
			{
				return;
			}
			IXyDataSeries<DateTime, float> dataSeries = firstSeries.DataSeries;
			IList<DateTime> xValueArray = dataSeries.XValues;

			int firstIndex = int.MaxValue;
			int lastIndex = int.MinValue;
			DateTime rangeStart = activeDataSet.DataSet.SelectedRangeStartTime;
			DateTime rangeEnd = activeDataSet.DataSet.SelectedRangeEndTime;
			// Only the first and last matching indices are kept. For example, times 1..5 with
			// range 2..4 give firstIndex 1 and lastIndex 3, so the count is 3. Samples between
			// them are included even if they fall outside the range.
			for (int i = 0; i < xValueArray.Count; i++)
			{
				if(xValueArray[i] >= rangeStart && xValueArray[i] <= rangeEnd)
				{
					if(firstIndex == int.MaxValue)
					{
						firstIndex = i;
					}
					lastIndex = i;
				}
			}

			// Unchanged sentinels mean that no sample matched.
			if(firstIndex == int.MaxValue || lastIndex == int.MinValue)
			{
				return;
			}

			m_FirstPointOffset = firstIndex;
			m_PointCount = lastIndex - firstIndex + 1;
		}

		public int FetchCount()
		{
			return m_PointCount;
		}

		public IList<GridRowViewModel> FetchRange(int startIndex, int count)
		{
			IList<GridRowViewModel> result = new List<GridRowViewModel>();
			var firstSeries = m_MeasurementSeries.FirstOrDefault();
			if(firstSeries == null)
			{
				return result;
			}
			IXyDataSeries<DateTime, float> dataSeries = firstSeries.DataSeries;
			IList<DateTime> xValueArray = dataSeries.XValues;

			if(xValueArray.Count == 0)
			{
				return result;
			}

			// startIndex is relative to the selected span. The loop stops at m_PointCount, so a
			// window running past the end yields fewer rows.
			for (int i = startIndex; i < (startIndex + count); i++)
			{
				if(i >= m_PointCount)
				{
					break;
				}
				// realIndex maps back into the full series. Exceeding XValues is logged and
				// returns the rows built so far.
				int realIndex = i + m_FirstPointOffset;
				if(realIndex >= xValueArray.Count)
				{
					s_Log.LogError($"Index {realIndex} exceeded list of {xValueArray.Count} items");
					return result;
				}
				DateTime date = xValueArray[realIndex];

				// Only a gap whose end date exactly equals this sample time marks the row with
				// that gap's trigger label.
				DataSetGapSpan gapSpanAtDate 
					= m_TimesWithoutData.FirstOrDefault(t => t.EndDate == date);
				DataSetGapType? gapType = (gapSpanAtDate != null) ? new DataSetGapType?(gapSpanAtDate.GapType) : null;

				// The date is formatted with a flag that is set when the sample lies, inclusively,
				// inside an entry of the first series' TimeSpansWithFastFood.
				var timeSpanWithFF
					= firstSeries.TimeSpansWithFastFood.FirstOrDefault(oneElem => date >= oneElem.StartDate && date <= oneElem.EndDate);

				string printDate = Localizator.GetLocalizedDateTime(EDateTimeFormat.Long, date, (timeSpanWithFF != null));
				// The row index is one-based over the full series, not over the selected span.
				var row = new GridRowViewModel(realIndex + 1, gapType, printDate);

				foreach (var series in m_MeasurementSeries)
				{
					IXyDataSeries<DateTime, float> oneDataSeries = series.DataSeries;
					IList<float> yValueArray = oneDataSeries.YValues;
					IList<ELogValueState> measuringStateArray = series.MeasuringStates;
					// Each series' states and values are indexed with realIndex without a check
					// against their own lengths.
					ELogValueState measuringState = measuringStateArray[realIndex];
					float value = yValueArray[realIndex];
					var stringValue = GetValueString(value, measuringState, series, false);
					var longStringValue = GetValueString(value, measuringState, series, true);
					row.AddCol(stringValue, longStringValue, measuringState, series.SeriesModel.LoggerColId, series.SeriesModel.GPP);
				}

				result.Add(row);
			}

			return result;
		}

		private static string GetValueString(double value, ELogValueState state, SeriesOfMeasurementViewModel series, bool longString)
		{
			// Rounds to the unit's decimal places before formatting or lookup. For example, 2.346
			// with 2 places becomes 2.35.
			value = Math.Round(value, series.Unit.DecimalPlaces);
			switch (state)
			{
				case ELogValueState.Valid:
					// The lookup table is used when it has entries. Otherwise a format string from
					// NumericFormattingHelper for the short or long variant is applied.
					return series.CustomValueLookUpTable.Any()
						? NumericFormattingHelper.GetValueAtIndex(value, series.CustomValueLookUpTable, longString)
						: value.ToString(NumericFormattingHelper.GetFormatString(value, series.Unit.DecimalPlaces, longString));

				case ELogValueState.Invalid:
					return ValueFail;

				case ELogValueState.NeverSet:
					return ValueNotAvailable;

				// Any state other than Valid, Invalid or NeverSet shows a question mark.
				default:
					return ValueUnknownError;
			}
		}
	}
}
