/*
 * Turns one logic data series of a data set into chart data. Each point's value at
 * IndexInDataSeries is converted with the current unit's factor and offset, and is optionally
 * smoothed by a moving average before being appended to DataSeries. Non-valid points are also
 * placed in DataSeriesGaps, and every point's state is stored in MeasuringStates. The constructor
 * and every change of unit or damping clear all three and rebuild from all of the data set's
 * points. New points can be appended through AddDataPoints, which announces them with
 * NewDataArrived. MeasuringStates has to stay in step with the series, because gap drawing reads
 * the last stored state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SciChart.Charting.Model.DataSeries;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using GardeVik.Tools.TraceLog;
using GPP = LordeNo.Contracts.Common.GPP;

namespace LordeNo.UI.Common
{
	public class SeriesOfMeasurementViewModel : ViewModelBase, IEquatable<SeriesOfMeasurementViewModel>
	{
		/// <summary>
		/// Matches series by channel id and measurement property, while Equals compares the channel
		/// reference.
		/// </summary>
		public static IEqualityComparer<SeriesOfMeasurementViewModel> DefaultComparer = new SeriesComparer();

		private static readonly Source s_Log = new Source("UI.Common.SeriesOfMeasurementViewModel");
		private readonly DataSeriesViewModel<DateTime, float> m_DataSeries;
		private readonly DataSeriesViewModel<DateTime, float> m_DataSeriesGaps;
		private readonly DataSetViewModel m_DataSet;
		/// <summary>
		/// Damping time as given to SetDamping; m_DampingPointCount is the averaging window in
		/// points derived from it.
		/// </summary>
		private int m_Damping;
		private int m_DampingPointCount;
		/// <summary>
		/// Unit forced by SetUnitForCompare, null while the configured unit applies.
		/// </summary>
		private IUnit m_CompareUnit;

		#region Constructor

		public SeriesOfMeasurementViewModel(DataSetViewModel dataSet,
											ILogicDataSeries series,
											int id,
											ChannelViewModel channel,
											List<DataSetTimeSpanWithFastFood> timeSpansWithFastFood)
			: base(string.Empty)
		{
			SeriesModel = series;
			m_DataSet = dataSet;
			IndexInDataSeries = id;
			Channel = channel;
			TimeSpansWithFastFood = timeSpansWithFastFood;

			// User-value series get the names of the user fluids as their lookup table; all other
			// series get an empty table.
			if (series.GPP == GPP.UserValue)
			{
				CustomValueLookUpTable = dataSet.DataSet.LogicSetup.LogicDefinitions.Fluids.UserFluids.UserFluids.Select(u => u.Name)
												.ToArray();
			}
			else
			{
				CustomValueLookUpTable = new string[0];
			}

			// Null when the channel has no property matching the series column, and ToString and
			// Equals read it without a check.
			Property = channel.Properties.FirstOrDefault(p => p.MeasurementProperty == series.LoggerColId);

			m_Damping = 0;
			m_DampingPointCount = 0;

			// Unit has to be set before points are added, because the conversion reads its factor
			// and offset.
			Unit = GetUnitFromModel();

			MeasuringStates = new List<ELogValueState>();
			
			m_DataSeries = new DataSeriesViewModel<DateTime, float>(this);
			m_DataSeriesGaps = new DataSeriesViewModel<DateTime, float>(this);

			ClearAllPoints();

			AddDataPoints(m_DataSet.DataSet.Points);

			// Quality stays null, and HasQuality false, when the data set has no quality for this
			// series.
			IQuality quality = dataSet.DataSet.GetQuality(series);
			if (quality != null)
			{
				Quality = new QualityViewModel(quality);
			}
		}

		#endregion



		#region Properties

		public MeasurementPropertyViewModel Property { get; private set; }

		public ChannelViewModel Channel { get; private set; }

		public ILogicDataSeries SeriesModel { get; private set; }

		public IXyDataSeries<DateTime, float> DataSeries
		{
			get { return m_DataSeries; }
		}

		public IXyDataSeries<DateTime, float> DataSeriesGaps
		{
			get { return m_DataSeriesGaps; }
		}

		public List<DataSetTimeSpanWithFastFood> TimeSpansWithFastFood { get; private set; }

		public List<ELogValueState> MeasuringStates { get; private set; }

		public int IndexInDataSeries { get; private set; }

		public string[] CustomValueLookUpTable { get; private set; }

		public QualityViewModel Quality { get; private set; }

		public IUnit Unit { get; private set; }

		public string SeriesName
		{
			get { return SeriesModel.Description; }
		}

		public string SeriesNameWithChannelAndUnit
		{
			get { return string.Format("{0}: {1} [{2}]", Channel.ChannelId, SeriesModel.Description, UnitName); }
		}

		public string SeriesNameWithChannel
		{
			get { return string.Format("{0}: {1}", Channel.ChannelId, SeriesModel.Description); }
		}

		public string LongSeriesName
		{
			get { return SeriesModel.LongDescription; }
		}

		public string LongSeriesNameWithChannel
		{
			get { return string.Format("{0}: {1}", Channel.ChannelId, SeriesModel.LongDescription); }
		}

		public bool HasQuality
		{
			get { return (Quality != null); }
		}

		public string UnitName
		{
			get
			{
				if (Unit == null)
				{
					return string.Empty;
				}

				return Localizator.GetGPPUnit(Unit);
			}
		}

		#endregion

		#region Events

		public event EventHandler<NewDataArrivedEventArgs> NewDataArrived;

		#endregion

		private IUnit GetUnitFromModel()
		{
			IUnit unit = SeriesModel.Unit;
			// With no unit on the series, a warning is logged and the first undefined unit is used
			// instead.
			if (unit == null)
			{
				s_Log.LogWarning("SetGppUnit - No selected unit for Gpp " + SeriesModel.GPP + " channel " + Channel.ChannelId +
								 " available.");
				unit = Units.Undef.First();
			}
			return unit;
		}

		public void SetUnitFromConfiguration()
		{
			// Stored values were converted with the previous unit, so all points are rebuilt after
			// the configured unit is applied.
			IUnit unit = GetUnitFromModel();
			SetUnit(unit);

			ClearAllPoints();
			AddDataPoints(m_DataSet.DataSet.Points);
		}

		public void SetUnitForCompare(IUnit compareUnit)
		{
			// Null switches back to the configured unit, but only when a compare unit was in
			// effect; otherwise nothing happens.
			if (compareUnit == null)
			{
				if (m_CompareUnit == null)
				{
					return;
				}

				m_CompareUnit = null;
				SetUnitFromConfiguration();
				return;
			}

			m_CompareUnit = compareUnit;
			SetUnit(compareUnit);

			// The rebuild runs even when SetUnit skipped the change because the unit id was
			// unchanged.
			ClearAllPoints();
			AddDataPoints(m_DataSet.DataSet.Points);
		}

		public void SetDamping(int damping)
		{
			// The call is ignored for a series with no property or with a property that cannot be
			// damped, and also when the value is unchanged.
			if (Property == null || !ColConversions.CanBeDamped(Property.MeasurementProperty))
			{
				return;
			}

			if (m_Damping == damping)
			{
				return;
			}

			m_Damping = damping;

			// With fewer than two points the new damping is stored, but the window and the points
			// are not recomputed.
			if (m_DataSet.DataSet.Points.Count() < 2)
			{
				return;
			}

			// Rounds the point distance to whole seconds; a distance under half a second counts
			// as one second.
			var distance = Math.Max(1, (int) (m_DataSet.PointDistance.TotalSeconds + 0.5));

			// Example: damping 60 with points 10 s apart gives 60 / 10 + 1 = 7 points; damping 5
			// at 10 s gives 0 + 1 = 1, so only the current point is averaged.
			m_DampingPointCount = (m_Damping / distance) + 1;

			ClearAllPoints();
			AddDataPoints(m_DataSet.DataSet.Points);
		}

		public bool IsAnyDataNotNull()
		{
			lock (DataSeries)
			{
				// Only the maximum Y value is tested, so a series that is all zero or negative
				// reports false.
				return (float) DataSeries.YMax > 0;
			}
		}

		public void ClearAllPoints()
		{
			// Locks on DataSeries, as AddDataPoints and IsAnyDataNotNull do.
			lock (DataSeries)
			{
				DataSeries.Clear();
			}
			DataSeriesGaps.Clear();
			MeasuringStates.Clear();
		}

		public void AddDataPoints(IEnumerable<IDataPoint> points)
		{
			// points is enumerated more than once, counted here and then walked again during
			// conversion and damping, so it must give the same items each time.
			int pointCount = points.Count();
			if (pointCount == 0)
			{
				return;
			}

			var times = new DateTime[pointCount];
			var values = new float[pointCount];
			var states = new ELogValueState[pointCount];

			if (m_Damping == 0)
			{
				AddDataPointsNoDamping(points, times, values, states);
			}
			else
			{
				AddDataPointsWithDamping(points, times, values, states);
			}

			// Gaps are computed before this batch's states are added, because AppendGapPoints
			// reads the last stored state to continue a run from the previous batch.
			if (CurrentConfig.GlobalConfig.PerformanceConfig.ShowMeasurementSeriesGaps)
			{
				AppendGapPoints(times, values, states);
			}

			lock (DataSeries)
			{
				try
				{
					// Times must come after the series' last X value. On InvalidOperationException
					// the batch is logged and left out of the series, but its states are still
					// added below.
					DataSeries.Append(times, values);
				}
				catch (InvalidOperationException)
				{
					s_Log.LogError(string.Format("Unsorted points added to DataSeries. First Point to be added: {0}" +
												 "   Last Point in List {1}", times.FirstOrDefault(),
												 DataSeries.XValues.LastOrDefault()));
				}
			}

			MeasuringStates.AddRange(states.ToList());

			if (NewDataArrived == null)
			{
				return;
			}

			// Subscribers receive only this batch's converted and possibly damped times and
			// values.
			NewDataArrived(this, new NewDataArrivedEventArgs(times, values));
		}

		private void SetUnit(IUnit unit)
		{
			// A unit with the same id as the current one is not applied again and raises no
			// notification.
			if (Unit != null && Unit.Id == unit.Id)
			{
				return;
			}

			Unit = unit;
			m_DataSeries.Unit = unit;
			m_DataSeriesGaps.Unit = unit;
			OnPropertyChanged(() => UnitName);
		}

		private void AddDataPointsNoDamping(IEnumerable<IDataPoint> points, DateTime[] outTimes, float[] outValues,
											ELogValueState[] outStates)
		{
			double factor = Unit.Factor;
			// In a difference series an offset would cancel out, so only the factor is applied.
			double offset = SeriesModel.IsDifferenceSeries ? 0.0 : Unit.Offset;
			int index = 0;
			foreach (IDataPoint dataPoint in points)
			{
				outTimes[index] = dataPoint.DateTime;

				ELogValueState state = dataPoint.States[IndexInDataSeries];
				outStates[index] = state;

				double value = dataPoint.Values[IndexInDataSeries];
				// Non-valid points are stored as NaN, and their state is kept alongside.
				if (state != ELogValueState.Valid)
				{
					outValues[index] = float.NaN;
				}
				else
				{
					outValues[index] = (float) (value*factor + offset);
				}

				index++;
			}
		}

		private void AddDataPointsWithDamping(IEnumerable<IDataPoint> points, DateTime[] outTimes, float[] outValues,
											  ELogValueState[] outStates)
		{
			double factor = Unit.Factor;
			double offset = SeriesModel.IsDifferenceSeries ? 0.0 : Unit.Offset;
			IDataPoint firstDataPoint = points.First();
			outTimes[0] = firstDataPoint.DateTime;
			outStates[0] = firstDataPoint.States[IndexInDataSeries];
			outValues[0] = (float) (firstDataPoint.Values[IndexInDataSeries]*factor + offset);
			// An invalid first point stores NaN and contributes nothing to the sum.
			if (firstDataPoint.States[IndexInDataSeries] != ELogValueState.Valid)
			{
				outValues[0] = float.NaN;
			}
			double damped = outValues[0];
			int anchor = 0;
			int itemCounter = 1;
			if (double.IsNaN(damped))
			{
				itemCounter = 0;
			}

			var count = 1;
			foreach (IDataPoint dataPoint in points.Skip(1))
			{
				outTimes[count] = dataPoint.DateTime;

				ELogValueState state = dataPoint.States[IndexInDataSeries];
				double value = dataPoint.Values[IndexInDataSeries]*factor + offset;

				if (state == ELogValueState.Valid)
				{
					if (double.IsNaN(damped))
					{
						damped = value;
						itemCounter++;
					}
					else
					{
						damped += value;
						itemCounter++;
					}
				}

				int actDistance = count - anchor;
				// Once the window is full, the point at anchor leaves it. Example with window 3
				// and valid values 1, 2, 3, 4: the outputs are 1, 1.5, 2, then (10 - 1) / 3 = 3.
				if (actDistance >= m_DampingPointCount)
				{
					if (!double.IsNaN(damped))
					{
						// The leaving value is read again from its source point with the same
						// factor and offset, so it matches what was added.
						IDataPoint dataPointToDampOut = points.ElementAt(anchor);
						if (dataPointToDampOut.States[IndexInDataSeries] == ELogValueState.Valid)
						{
							damped -= (dataPointToDampOut.Values[IndexInDataSeries]*factor + offset);
							itemCounter--;
							// When no valid value is left, the sum is reset to NaN so the next
							// valid value starts it afresh.
							if (itemCounter == 0)
							{
								damped = double.NaN;
							}
						}
					}

					anchor++;
				}

				// The output counts as valid whenever any valid value is in the window, even if
				// this point itself was not valid; with none, NaN is stored with the point's own
				// state.
				if (itemCounter > 0)
				{
					outValues[count] = (float) (damped/itemCounter);
					outStates[count] = ELogValueState.Valid;
				}
				else
				{
					outValues[count] = float.NaN;
					outStates[count] = state;
				}

				count++;
			}
		}

		/// <summary>
		/// Valid is the normal state; every other state is drawn as a gap.
		/// </summary>
		private static bool IsGapPoint(ELogValueState valueState)
		{
			switch (valueState)
			{
				case ELogValueState.Valid:
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// Each run of non-valid points is drawn at a constant height, namely the last value before
		/// the run, with one gap point for each non-valid time.
		/// </summary>
		private void AppendGapPoints(DateTime[] times, float[] values, ELogValueState[] states)
		{
			var addedgap = false;
			float lastValue = 0;
			var actTimes = new List<DateTime>();
			var actValues = new List<float>();

			// A run still open at the end of the previous batch continues at the gap series'
			// latest height.
			if (MeasuringStates.Count > 0)
			{
				ELogValueState lastGapState = MeasuringStates.Last();
				if (IsGapPoint(lastGapState))
				{
					addedgap = true;
					lastValue = (float) DataSeriesGaps.LatestYValue;
				}
			}

			for (int index = 0; index < times.Length; index++)
			{
				ELogValueState state = states[index];
				if (!IsGapPoint(state))
				{
					addedgap = false;
				}
				else
				{
					if (!addedgap)
					{
						if (index != 0)
						{
							lastValue = values[index - 1];
						}
						else
						{
							// A run that opens a batch takes the main series' latest value, or 0
							// when nothing was stored before.
							if (MeasuringStates.Count > 0)
							{
								lastValue = (float) DataSeries.LatestYValue;
							}
							else
							{
								lastValue = 0;
							}
						}
						addedgap = true;
					}

					actTimes.Add(times[index]);
					actValues.Add(lastValue);
				}
			}

			if (actTimes.Count == 0)
			{
				return;
			}

			try
			{
				// If the times are unsorted, the error is logged and this batch's gaps are
				// dropped.
				DataSeriesGaps.Append(actTimes, actValues);
			}
			catch (InvalidOperationException)
			{
				s_Log.LogError(string.Format("Unsorted points added to DataSeriesGaps. First Point to be added: {0}" +
											 "   Last Point in List {1}", actTimes.FirstOrDefault(),
											 DataSeriesGaps.XValues.LastOrDefault()));
			}
		}

		public override string ToString()
		{
			return string.Format("Zeitmessreihe von: {0}: {1}", Channel.ChannelId, Property.MeasurementProperty);
		}

		public override bool Equals(object obj)
		{
			var other = obj as SeriesOfMeasurementViewModel;
			if (other != null)
			{
				return (Equals(other));
			}
			return base.Equals(obj);
		}

		#region Implementation of IEquatable<SeriesOfMeasurementViewModel>

		public bool Equals(SeriesOfMeasurementViewModel other)
		{
			return (other.Channel == Channel)
				   && (other.Property.MeasurementProperty == Property.MeasurementProperty);
		}

		#endregion

		public override int GetHashCode()
		{
			// Channel and property are combined by multiplication; a missing one leaves its factor
			// at 1.
			int hash = 1;

			if (Channel != null)
			{
				hash *= Channel.GetHashCode();
			}

			if (Property != null)
			{
				hash *= (int) Property.MeasurementProperty;
			}

			return hash;
		}

		#region Nested type: SeriesComparer

		private class SeriesComparer : IEqualityComparer<SeriesOfMeasurementViewModel>
		{
			#region Implementation of IEqualityComparer<in SeriesOfMeasurementViewModel>

			public bool Equals(SeriesOfMeasurementViewModel x, SeriesOfMeasurementViewModel y)
			{
				return (x != null &&
						y != null &&
						x.Channel.ChannelId.Equals(y.Channel.ChannelId) &&
						x.Property.MeasurementProperty.Equals(y.Property.MeasurementProperty));
			}

			public int GetHashCode(SeriesOfMeasurementViewModel obj)
			{
				// Combines the first character of the channel id with the property value, the same
				// two fields that Equals compares.
				return ((int) obj.Channel.ChannelId.First() | (int) obj.Property.MeasurementProperty);
			}

			#endregion
		}

		#endregion
	}
}
