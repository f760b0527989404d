/*
 * Summarizes one data set for the view: its time range and point count come from its points, while
 * the monitoring flags and comment are read from the data set's infos. The lookups cover channels
 * A, B, C, D, Y and Z. The constructor computes range and count once, and they stay fixed until
 * Update recomputes them and raises change notifications. Channel, monitoring and comment
 * properties read the underlying model on every access, so UpdateChannel only has to notify the
 * property that matches the channel.
 */
using System;
using System.Linq;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
	public class DataSetInfosViewModel : ViewModelBase
	{
		/// <summary>
		/// Display number of the data set, shown through IndexOrSetup unless the data set is a
		/// setup.
		/// </summary>
		private int m_Index;

		public DataSetInfosViewModel(DataSetViewModel dataSetViewModel, int index)
			: base(string.Empty)
		{
			DataSetViewModel = dataSetViewModel;
			m_Index = index;
			// Fills StartDate, EndDate and PointCount without raising notifications; Update does
			// the same work and then notifies.
			UpdateInternal();
		}

		public DataSetViewModel DataSetViewModel { get; private set; }

		public DateTime StartDate { get; private set; }

		public DateTime EndDate { get; private set; }

		public int PointCount { get; private set; }

		public bool HasBeenMonitored
		{
			get { return DataSetViewModel.DataSet.Infos.HasBeenMonitored; }
		}

		public TimeSpan MonitoringInterval
		{
			get { return DataSetViewModel.DataSet.Infos.MonitoringRate; }
		}

		public int Index
		{
			get { return m_Index; }
			set
			{
				// Setting the same value raises nothing; otherwise IndexOrSetup is notified too,
				// because it is derived from the index.
				if (value == m_Index)
				{
					return;
				}
				m_Index = value;
				OnPropertyChanged(() => Index);
				OnPropertyChanged(() => IndexOrSetup);
			}
		}

		public string IndexOrSetup
		{
			get
			{
				// A setup data set shows the localized setup label instead of its number, so index
				// 3 displays "3" only while IsSetup is false.
				if (DataSetViewModel.IsSetup)
				{
					return Localization.UI.UI.DataSourceViewSetup;
				}
				return m_Index.ToString();
			}
		}

		public string Comment
		{
			get { return DataSetViewModel.DataSet.Infos.Comment; }
			set
			{
				// The comment is stored in the data set infos, not in this view model, so other
				// readers of the model see the change.
				if (DataSetViewModel.DataSet.Infos.Comment == value)
				{
					return;
				}
				DataSetViewModel.DataSet.Infos.Comment = value;
				OnPropertyChanged(() => Comment);
			}
		}

		public bool HasChannelA
		{
			get { return HasChannel("A"); }
		}

		public bool HasChannelB
		{
			get { return HasChannel("B"); }
		}

		public bool HasChannelC
		{
			get { return HasChannel("C"); }
		}

		public bool HasChannelD
		{
			get { return HasChannel("D"); }
		}

		public bool HasChannelY
		{
			get { return HasChannel("Y"); }
		}

		public bool HasChannelZ
		{
			get { return HasChannel("Z"); }
		}

		public ChannelViewModel ChannelA
		{
			get { return GetChannel("A"); }
		}

		public ChannelViewModel ChannelB
		{
			get { return GetChannel("B"); }
		}

		public ChannelViewModel ChannelC
		{
			get { return GetChannel("C"); }
		}

		public ChannelViewModel ChannelD
		{
			get { return GetChannel("D"); }
		}

		public ChannelViewModel ChannelY
		{
			get { return GetChannel("Y"); }
		}

		public ChannelViewModel ChannelZ
		{
			get { return GetChannel("Z"); }
		}

		private void UpdateInternal()
		{
			// First and last points give the range, so points are taken to be in time order.
			// Example: points at 10:00, 10:05 and 10:10 give start 10:00, end 10:10 and a count of
			// 3.
			if (DataSetViewModel.DataSet.Points.Any())
			{
				StartDate = DataSetViewModel.DataSet.Points.First().DateTime;
				EndDate = DataSetViewModel.DataSet.Points.Last().DateTime;
				PointCount = DataSetViewModel.DataSet.Points.Count();
			}
			else
			{
				// With no points both dates fall back to the current time and the count to 0.
				StartDate = DateTime.Now;
				EndDate = DateTime.Now;
				PointCount = 0;
			}
		}

		public void Update()
		{
			UpdateInternal();
			// MonitoringInterval is read live, but it is notified here as well so bindings pick up
			// changed data set infos.
			OnPropertyChanged(() => StartDate);
			OnPropertyChanged(() => EndDate);
			OnPropertyChanged(() => PointCount);
			OnPropertyChanged(() => MonitoringInterval);
		}

		public void UpdateChannel(ChannelViewModel channelVm)
		{
			// Ids are compared in upper case, so "a" and "A" both notify ChannelA; an id outside
			// A, B, C, D, Y and Z raises nothing.
			switch (channelVm.ChannelId.ToUpper())
			{
				case "A":
					OnPropertyChanged(() => ChannelA);
					break;
				case "B":
					OnPropertyChanged(() => ChannelB);
					break;
				case "C":
					OnPropertyChanged(() => ChannelC);
					break;
				case "D":
					OnPropertyChanged(() => ChannelD);
					break;
				case "Y":
					OnPropertyChanged(() => ChannelY);
					break;
				case "Z":
					OnPropertyChanged(() => ChannelZ);
					break;
			}
		}

		private bool HasChannel(string channelId)
		{
			// Reads the logic setup's active channel names, while GetChannel searches the data set
			// view model's channels; both compare the upper-cased name with the upper-case letter
			// passed in.
			return DataSetViewModel.DataSet.LogicSetup.AllActiveChannelsNames.Any(c => c.ToUpper() == channelId);
		}

		private ChannelViewModel GetChannel(string channelId)
		{
			// Returns null when no channel view model has this id.
			return DataSetViewModel.Channels.FirstOrDefault(c => c.ChannelId.ToUpper() == channelId);
		}
	}
}
