using System;
using System.Collections.Generic;
using SciChart.Charting.Model.DataSeries;

namespace LordeNo.UI.Common {
	/// <summary>
	/// Adds an IEnumerable of BoxPoints to the series.
	/// </summary>
	/// <typeparam name="TX">Type of the x-Axis</typeparam>
	/// <typeparam name="TY">Type of the y-Axist</typeparam>
	public class DiagnosticsSeriesViewModel<TX, TY> : BoxPlotDataSeries<TX, TY>
		where TX: IComparable
		where TY : IComparable {
		/// <summary>
		/// Statistics per group; the series itself does not fill or read them.
		/// </summary>
		public IEnumerable<BoxPoint> Points { get; set; }
		/// <summary>
		/// Measurement series these box-plot values belong to, fixed at construction.
		/// </summary>
		public SeriesOfMeasurementViewModel SeriesViewModel { get; private set; }

		public DiagnosticsSeriesViewModel(SeriesOfMeasurementViewModel seriesViewModel)
		{
			SeriesViewModel = seriesViewModel;
		}
	}
}
