/*
 * A SciChart XyDataSeries that also carries metadata copied from one SeriesOfMeasurementViewModel.
 */
namespace LordeNo.UI.Common
{
	using System;
	using System.Linq.Expressions;
	using LordeNo.Contracts.Common;
	using SciChart.Charting.Model.DataSeries;

	public class DataSeriesViewModel<TX, TY> : XyDataSeries<TX, TY> where TX : IComparable where TY : IComparable
	{
		private IUnit m_Unit;

		public DataSeriesViewModel(SeriesOfMeasurementViewModel seriesViewModel)
			: base(0)
		{
			// Values are read once here and no source events are subscribed; only Unit can be
			// reassigned afterwards.
			this.CustomValueLookupTable = seriesViewModel.CustomValueLookUpTable;
			this.Unit = seriesViewModel.Unit;
			this.SeriesViewModelName = seriesViewModel.SeriesName;
			this.SeriesViewModelLongName = seriesViewModel.LongSeriesName;
			this.SeriesChannelId = seriesViewModel.Channel.ChannelId;
		}

		public string[] CustomValueLookupTable { get; private set; }

		public IUnit Unit
		{
			get
			{
				return this.m_Unit;
			}

			set
			{
				// This setter has no equality check, so every assignment raises a change
				// notification named by string.
				this.m_Unit = value;
				this.OnPropertyChanged("Unit");
			}
		}

		public string SeriesViewModelName { get; private set; }

		public string SeriesViewModelLongName { get; private set; }

		public string SeriesChannelId { get; private set; }
	}
}
