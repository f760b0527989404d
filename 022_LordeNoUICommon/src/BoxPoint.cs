using System;
using System.Diagnostics;
using SciChart.Core.Extensions;

namespace LordeNo.UI.Common
{
	/// <summary>
	/// Helper class to store a min, mean, std, max series.
	/// </summary>
	[DebuggerDisplay("{State}")]
	public class BoxPoint
	{
		/// <summary>
		/// Describes the State of a BoxPoint
		/// Valid is a "normal" BoxPoint
		/// Invalid is a group where all measurements were NaN
		/// NotExisting is a group where no measurements were taken
		/// </summary>
		public enum BoxPointState
		{
			Valid = 0,
			Invalid = 1,
			NotExisting = 2
		}

		/// <summary>
		/// The index of the DataSeries
		/// </summary>
		public readonly int DataSetIndex;

		/// <summary>
		/// The index of where the series should start
		/// </summary>
		public readonly double Index;

		/// <summary>
		/// State of the BoxPoint
		/// </summary>
		public readonly BoxPointState State;

		public double Minimum { get; set; }

		public double LowerQuartile { get; set; }

		public double Median { get; set; }

		public double UpperQuartile { get; set; }

		public double Maximum { get; set; }

		public double StdDev { get; set; }

		/// <summary>
		/// If State == Invalid this Value is used as placeholder
		/// </summary>
		public double InvalidYValue { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		/// <summary>
		/// Number of Points in the the Group
		/// </summary>
		public int Points { get; set; }

		/// <summary>
		/// Number of valid Points to calculate the Statistics
		/// </summary>
		public int ValidPoints { get; set; }

		/// <summary>
		/// Creates a new BoxPoint
		/// if one of the values(min, max, mean, stdDev) is Nan an invalid BoxPoint is created
		/// </summary>
		/// <param name="dataSetIndex">The index of the Dataseries for the bar</param>
		/// <param name="index">The position on the numeric axis for the bar</param>
		/// <param name="min">Minimum value to display</param>
		/// <param name="mean">Mean value to display</param>
		/// <param name="stdDev">Standard deviation of the mean</param>
		/// <param name="max">Maximum value to display</param>
		public BoxPoint(int dataSetIndex, double index, double min, double mean, double stdDev, double max)
		{
			DataSetIndex = dataSetIndex;
			Index = index;
			// A single NaN among the inputs makes the whole point Invalid and every statistic NaN.
			if (min.IsNaN() || mean.IsNaN() || stdDev.IsNaN() || max.IsNaN())
			{
				State = BoxPointState.Invalid;
				Minimum = double.NaN;
				LowerQuartile = double.NaN;
				Median = double.NaN;
				UpperQuartile = double.NaN;
				Maximum = double.NaN;
				StdDev = double.NaN;
				InvalidYValue = double.NaN;
				return;
			}
			State = BoxPointState.Valid;
			Minimum = min;
			// The box is drawn as mean ± half a standard deviation instead of real quartiles; for
			// mean 10 and stdDev 4 it spans 8 to 12.
			LowerQuartile = mean - (stdDev*0.5);
			Median = mean;
			UpperQuartile = mean + (stdDev * 0.5);
			Maximum = max;
			StdDev = stdDev;
			InvalidYValue = double.NaN;
		}

		/// <summary>
		/// Creates an invalid bar
		/// </summary>
		/// <param name="dataSetIndex">The index of the Dataseries for the bar</param>
		/// <param name="index">The position on the numeric axis for the bar</param>
		public BoxPoint(int dataSetIndex, double index)
		{
			DataSetIndex = dataSetIndex;
			Index = index;
			State = BoxPointState.NotExisting;
			Minimum = double.NaN;
			LowerQuartile = double.NaN;
			Median = double.NaN;
			UpperQuartile = double.NaN;
			Maximum = double.NaN;
			StdDev = double.NaN;
			InvalidYValue = double.NaN;
		}

		/// <summary>
		/// Only changes something if the point is invalid
		/// </summary>
		/// <param name="placeHolderYValue"></param>
		public void SetInvalidYValue(double placeHolderYValue)
		{
			// Valid points keep InvalidYValue as NaN, so the placeholder only applies to Invalid
			// and NotExisting points.
			if (State == BoxPointState.Valid)
			{
				return; // if the point is valid nothing must be changed.
			}
			InvalidYValue = placeHolderYValue;
		}
	}
}
