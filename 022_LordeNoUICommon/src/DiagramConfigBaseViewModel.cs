/*
 * Base for diagram settings that keep an ordered list of axis configurations and an optional
 * quality bar with its own axis. Adding or removing an axis hooks or unhooks its
 * AxisPositionChanged event, and any list change renumbers every axis Position from 1 in list
 * order. A move request from an axis swaps it with its neighbour and renumbers again.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using GardeVik.Tools.TraceLog;
using SciChart.Charting.Model.ChartData;

namespace LordeNo.UI.Common
{
	public abstract class DiagramConfigBaseViewModel : SelectionViewModelBase
	{
		protected static readonly Source s_Log = new Source("UI.Common.DiagramConfigBaseViewModel");
		private bool m_ShowXAxis;

		public bool ShowXAxis
		{
			get
			{
				return m_ShowXAxis;
			}
			set
			{
				if (value == m_ShowXAxis)
				{
					return;
				}
				m_ShowXAxis = value;
				OnPropertyChanged(() => ShowXAxis);
			}
		}

		public ChartInteractionMode InteractionMode { get; set; }

		public QualityViewModel Quality
		{
			get;
			private set;
		}

		public AxisConfigurationViewModel QualityAxis
		{
			get;
			private set;
		}

		public bool HasQuality
		{
			get
			{
				return Quality != null;
			}
		}

		public ObservableCollection<AxisConfigurationViewModel> AxisConfigs
		{
			get;
			private set;
		}

		public ChartDataObject InspectionData { get; private set; }

		public string LocalizedDateFormatString
		{
			get { return Localizator.GetLocalizedDateTimeFormatString(EDateTimeFormat.Date, false); }
		}

		public string LocalizedTimeFormatString
		{
			get { return Localizator.GetLocalizedDateTimeFormatString(EDateTimeFormat.Time, false); }
		}

		/// <summary>
		/// Creates a new DiagramConfigBaseViewModel
		/// </summary>
		protected DiagramConfigBaseViewModel(ChartInteractionMode interactionMode) : base("")
		{
			m_ShowXAxis = true;
			m_IsVisible = true;
			InteractionMode = interactionMode;
			AxisConfigs = new ObservableCollection<AxisConfigurationViewModel>();
			AxisConfigs.CollectionChanged += AxisConfigs_CollectionChanged;
			InspectionData = new ChartDataObject(new ObservableCollection<SeriesInfo>());
		}

		/// <summary>
		/// Sets ShowXAxis without raising a change notification.
		/// </summary>
		protected void SetShowXAxisSilently(bool showXAxis)
		{
			m_ShowXAxis = showXAxis;
		}

		public void SetQuality(QualityViewModel quality, AxisConfigurationViewModel qualityAxis)
		{
			Quality = quality;
			QualityAxis = qualityAxis;
			OnPropertyChanged(() => Quality);
			OnPropertyChanged(() => QualityAxis);
			OnPropertyChanged(() => HasQuality);
		}
		/// <summary>
		/// Needs SetQuality to have been called first, since it reads both Quality and QualityAxis.
		/// The axis is only widened, never narrowed, to include the bar range; for an
		/// absolute-value bar the minimum mirrors the maximum, so a maximum of 5 gives at least -5
		/// to 5.
		/// </summary>
		public void SetQualityAxisMinMax()
		{
			QualityAxis.AutoRange = false;
			var minValue = Quality.BarRanges.Min;
			var maxValue = Quality.BarRanges.Max;
			if (Quality.IsAbsoluteValueBar)
			{
				minValue = -maxValue;
			}
			QualityAxis.SetRange(Math.Min(QualityAxis.MinValue, minValue),
			                     Math.Max(QualityAxis.MaxValue, maxValue));
		}

		private void AxisConfigs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					{
						// Only the first new or old item is hooked or unhooked.
						var config = e.NewItems[0] as AxisConfigurationViewModel;
						config.AxisPositionChanged += Axis_PositionChanged;
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					{
						var config = e.OldItems[0] as AxisConfigurationViewModel;
						config.AxisPositionChanged -= Axis_PositionChanged;
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					break;
				case NotifyCollectionChangedAction.Move:
					break;
			}
			ResetAxesPositions();
		}

		private void Axis_PositionChanged(object sender, MoveEventArgs e)
		{
			var config = sender as AxisConfigurationViewModel;
			int index = AxisConfigs.IndexOf(config);

			// MoveDown true moves the axis one index later, false one earlier; the index comes
			// from the list, not from Position.
			if (e.MoveDown)
			{
				AxisConfigs.Move(index, index + 1);
			}
			else
			{
				AxisConfigs.Move(index, index - 1);
			}
			ResetAxesPositions();
		}

		/// <summary>
		/// Positions are 1-based and follow list order, so three axes get 1, 2 and 3.
		/// </summary>
		private void ResetAxesPositions()
		{
			for (int i = 0; i < AxisConfigs.Count; i++)
			{
				AxisConfigs[i].Position = (i + 1);
			}
		}
	}
}
