/*
 * Holds the editable settings of one chart value axis for UI binding. Diagram entries in
 * LinkedEntries drive it: each collection change recomputes the range from their YMin and YMax
 * with padding, then rebuilds the title, tooltip and number format. The move commands only raise
 * AxisPositionChanged; the owning diagram reorders its axis list and renumbers Position from 1.
 * The range and title setters have side effects (clearing OriginalRange, turning AutoRange off,
 * marking the title custom) that SetRange, SetAxisTitle and NumericAxisVisibleRangeChanged skip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LordeNo.Configuration.Contracts;
using LordeNo.Definitions;
using LordeNo.Localization;
using GardeVik.Tools.TraceLog;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
	public class AxisConfigurationViewModel : ViewModelBase
	{
		private const string InvalidAxisId = "InvalidAxisId";
		/// <summary>
		/// IncrementStep splits the range into this many parts, so a range of -1 to 1 gives a step
		/// of 0.1.
		/// </summary>
		private const int Steps = 20;
		private static readonly Source s_Log;
		private const double MinDefaultValue = 1.0;
		private EAxisOrientation m_AxisOrientation;
		private bool m_AutoRange;
		private double m_MinValue;
		private double m_MaxValue;
		private string m_AxisTitle;

		private string m_AxisToolTip;

		private bool m_CustomAxisTitle;

		private Color m_Color;

		private int m_Position;

		private string m_TextFormat;

		public static List<EAxisOrientation> AxisOrientationsOptions { get; private set; }

		public EAxisOrientation AxisOrientation
		{
			get
			{
				return m_AxisOrientation;
			}
			set
			{
				if (value == m_AxisOrientation)
				{
					return;
				}
				m_AxisOrientation = value;
				OnPropertyChanged(() => AxisOrientation);
			}
		}

		public bool AutoRange
		{
			get
			{
				return m_AutoRange;
			}
			set
			{
				if (value == m_AutoRange)
				{
					return;
				}
				m_AutoRange = value;
				OnPropertyChanged(() => AutoRange);
				OriginalRange = null;
			}
		}

		public double MinValue
		{
			get
			{
				return m_MinValue;
			}
			set
			{
				if (m_MinValue == value)
				{
					return;
				}
				// A minimum not below MaxValue is not stored, yet the notification still fires, so
				// bindings read back the old value: with MaxValue 10, setting 12 keeps MinValue.
				// MaxValue mirrors this rule. Any new value, stored or not, turns auto range off.
				if (value < m_MaxValue)
				{
					m_MinValue = value;
				}
				OnPropertyChanged(() => MinValue);
				OriginalRange = null;
				AutoRange = false;
			}
		}

		public double MaxValue
		{
			get
			{
				return m_MaxValue;
			}
			set
			{
				if (m_MaxValue == value)
				{
					return;
				}
				if (value > m_MinValue)
				{
					m_MaxValue = value;
				}
				OnPropertyChanged(() => MaxValue);
				OriginalRange = null;
				AutoRange = false;
			}
		}

		public string AxisTitle
		{
			get
			{
				return m_AxisTitle;
			}
			set
			{
				if (value == m_AxisTitle)
				{
					return;
				}
				m_AxisTitle = value;
				OnPropertyChanged(() => AxisTitle);
				// A typed title is marked custom so UpdateAxisTitle stops overwriting it.
				CustomAxisTitle = true;
			}
		}

		public string AxisToolTip
		{
			get
			{
				return m_AxisToolTip;
			}
			private set
			{
				if (value == m_AxisToolTip)
				{
					return;
				}
				m_AxisToolTip = value;
				OnPropertyChanged(() => AxisToolTip);
			}
		}

		public bool CustomAxisTitle
		{
			get
			{
				return m_CustomAxisTitle;
			}
			set
			{
				if (value == m_CustomAxisTitle)
				{
					return;
				}
				m_CustomAxisTitle = value;
				OnPropertyChanged(() => CustomAxisTitle);
			}
		}

		public Color Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				if (value == m_Color)
				{
					return;
				}
				m_Color = value;
				OnPropertyChanged(() => Color);
			}
		}

		public int Position
		{
			get
			{
				return m_Position;
			}
			set
			{
				if (value == m_Position)
				{
					return;
				}
				m_Position = value;
				OnPropertyChanged(() => Position);
			}
		}

		public string TextFormat
		{
			get
			{
				return m_TextFormat;
			}
			set
			{
				if (value == m_TextFormat)
				{
					return;
				}
				m_TextFormat = value;
				OnPropertyChanged(() => TextFormat);
			}
		}

		public bool IsDummy { get; private set; }

		public double IncrementStep { get; private set; }

		public ObservableCollection<DiagramEntryBaseViewModel> LinkedEntries
		{
			get;
			private set;
		}
		
		public bool IsHiddenAxis { get; set; }

		public bool IsHiddenUnit { get; set; }

		public bool IsDigital { get; set; }

		/// <summary>
		/// Parameter used to test if a stacked diagram contains more than one entry
		/// </summary>
		public bool IsVerticallyStacked { get; set; }

		public DoubleRange OriginalRange { get; set; }

		public string ID { get; set; }
		
		public event EventHandler<MoveEventArgs> AxisPositionChanged;

		public ICommand MovePostionUpCommand { get; private set; }

		public ICommand MovePostionDownCommand { get; private set; }

		static AxisConfigurationViewModel()
		{
			s_Log = new Source("UI.Common.AxisConfigurationViewModel");
			AxisOrientationsOptions = new List<EAxisOrientation>();
			foreach (EAxisOrientation orientation in Enum.GetValues(typeof(EAxisOrientation)))
			{
				AxisOrientationsOptions.Add(orientation);
			}
		}

		/// <summary>
		/// Called when a new AxisConfiguration must be created.
		/// </summary>
		/// <param name="axisID"></param>
		public AxisConfigurationViewModel(string axisID) : this(axisID, "New Axis", false, Colors.Black, EAxisOrientation.Left, 0)
		{
		}
		/// <summary>
		/// Called when a dummy axis view model is needed.
		/// The dummy will be shown in the GUI but will be ignored.
		/// </summary>
		/// <param name="isDummy"></param>
		public AxisConfigurationViewModel(bool isDummy) : this(InvalidAxisId)
		{
			// Written through the field so the localized placeholder stays non-custom and linked
			// entries can still retitle the axis.
			IsDummy = true;
			m_AxisTitle = Localizator.GetText(ECategory.UI, "CommonAxisNew");
		}
		
		public AxisConfigurationViewModel(string axisID, string axisTitle, bool customTitle,
			Color color,
			EAxisOrientation orientation, int position) : base("")
		{
			// Fields are set directly so no notifications fire and setter side effects such as
			// CustomAxisTitle becoming true do not run.
			ID = axisID;
			m_AxisTitle = axisTitle;
			m_CustomAxisTitle = customTitle;
			m_Color = color;

			m_AxisOrientation = orientation;
			m_Position = position;
			m_AutoRange = false;
			LinkedEntries = new ObservableCollection<DiagramEntryBaseViewModel>();
			LinkedEntries.CollectionChanged += LinkedEntries_CollectionChanged;
			CustomValueLookUpTable = new string[] { };
			
			MovePostionUpCommand = new RelayCommandWithParameter(OnMovePostionUpExecuted, OnMovePositionUpCanExecuted, Logic.ApplicationReportManager);
			MovePostionDownCommand = new RelayCommandWithParameter(OnMovePostionDownExecuted, OnMovePositionDownCanExecuted, Logic.ApplicationReportManager);
			IncrementStep = 1.0;
			m_TextFormat = NumericFormattingHelper.DefaultFormat;
			OriginalRange = null;
		}

		/// <summary>
		/// Add recomputes the range over all entries and Remove over the others; removing the last
		/// entry returns at once, leaving range, title and OriginalRange as they were. Reset opens
		/// the range to minus and plus infinity. Replace and Move keep the range but still refresh
		/// the title.
		/// </summary>
		private void LinkedEntries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				SetRangeForAllEntriesExcept(null);
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				if (LinkedEntries.Count == 0)
				{
					return;
				}
				SetRangeForAllEntriesExcept(e.OldItems);
			}
			else if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				SetRange(Double.NegativeInfinity, Double.PositiveInfinity);
			}
			UpdateAxisTitle();
			OnPropertyChanged(() => LinkedEntries);
			OriginalRange = null;
		}

		private void OnMovePostionUpExecuted(object parameter)
		{
			if (AxisPositionChanged == null)
			{
				return;
			}
			AxisPositionChanged(this, new MoveEventArgs(false));
		}
		private bool OnMovePositionUpCanExecuted(object parameter)
		{
			// Positions start at 1, so the first axis cannot move up.
			return (m_Position - 1) > 0;
		}
		private void OnMovePostionDownExecuted(object parameter)
		{
			if (AxisPositionChanged == null)
			{
				return;
			}
			AxisPositionChanged(this, new MoveEventArgs(true));
		}
		private bool OnMovePositionDownCanExecuted(object parameter)
		{
			// Needs an int parameter larger than Position, such as the axis count: with 3 axes the
			// third cannot move down.
			return (parameter != null) && (parameter is int) && (m_Position < (int)parameter);
		}

		public string[] CustomValueLookUpTable { get; set; }

		/// <summary>
		/// Takes the chart's visible range as given, without the order check and without touching
		/// AutoRange or OriginalRange.
		/// </summary>
		public void NumericAxisVisibleRangeChanged(double newMin, double newMax)
		{
			m_MinValue = newMin;
			OnPropertyChanged(() => MinValue);
			m_MaxValue = newMax;
			OnPropertyChanged(() => MaxValue);
		}

		/// <summary>
		/// A NaN bound is left unchanged and only changed bounds are notified; the order of min and
		/// max is not checked.
		/// </summary>
		public void SetRange(double min, double max)
		{
			if (!Double.IsNaN(min) && min != m_MinValue)
			{
				m_MinValue = min;
				OnPropertyChanged(() => MinValue);
			}

			if (!Double.IsNaN(max) && max != m_MaxValue)
			{
				m_MaxValue = max;
				OnPropertyChanged(() => MaxValue);
			}
		}

		public void UpdateRange()
		{
			SetRangeForAllEntriesExcept(null);
		}

		//Can be used to temporarily set the Axistitle
		public void SetAxisTitle(string axisTitle)
		{
			m_AxisTitle = axisTitle;
			OnPropertyChanged(() => AxisTitle);
		}
		/// <summary>
		/// Does nothing without linked entries. A custom title and its tooltip are kept, but the
		/// number format is still recomputed.
		/// </summary>
		public void UpdateAxisTitle()
		{
			if (LinkedEntries.Count == 0)
			{
				return;
			}
			string title = TextFormatting.GetAxisTitle(LinkedEntries, false, Environment.NewLine);
			string tooltip = TextFormatting.GetAxisTitle(LinkedEntries, true, Environment.NewLine);

			//distinct units
			var units = LinkedEntries.GroupBy(oneElem => Localizator.GetGPPUnit(oneElem.Series.Unit));
			// Units are grouped by the text Localizator.GetGPPUnit returns and listed once each,
			// joined by ", ", skipping units whose entries are all hidden: visible V, V and hidden
			// A give a title ending in " [V]".
			string unit = String.Empty;
			foreach (var item in units)
			{
				//only consider visibles
				if (item.Any(oneElem => oneElem.IsVisible))
				{
					if (!String.IsNullOrEmpty(unit)) { unit += ", "; }
					unit += item.Key;
				}
			}

			if (!m_CustomAxisTitle)
			{
				// Without a visible unit, or with IsHiddenUnit set, title and tooltip omit the
				// bracketed unit.
				if (unit.Length != 0 && !IsHiddenUnit)
				{
					m_AxisTitle = String.Format("{0} [{1}]", title, unit);
					AxisToolTip = String.Format("{0} [{1}]", tooltip, unit);
				}
				else
				{
					m_AxisTitle = String.Format("{0}", title);
					AxisToolTip = String.Format("{0}", tooltip);
				}
				OnPropertyChanged(() => AxisTitle);
			}

			// A minimum above 1e38 or a maximum below -1e38 counts as 0 here; decimal places come
			// from the first entry's unit only.
			TextFormat = NumericFormatting.GetFormatString(m_MinValue > 1.0e38 ? 0 : m_MinValue, m_MaxValue < -1.0e38 ? 0 : m_MaxValue, LinkedEntries[0].Series.Unit.DecimalPlaces);
		}

		/// <summary>
		/// Seeds min with double.MaxValue and max with double.MinValue and narrows them over each
		/// entry not in excludedEntries, skipping NaN bounds.
		/// </summary>
		private void SetRangeForAllEntriesExcept(System.Collections.IList excludedEntries)
		{
			double min = double.MaxValue;
			double max = double.MinValue;
			foreach (DiagramEntryBaseViewModel oneEntry in LinkedEntries)
			{
				if (excludedEntries != null && excludedEntries.Contains(oneEntry))
				{
					continue;
				}
				double entryMin = oneEntry.YMin;
				double entryMax = oneEntry.YMax;

				// An entry still reporting that seed pair has no data and counts as -1 to 1.
				if (entryMin == Double.MaxValue && entryMax == Double.MinValue)
				{
					entryMin = -1.0;
					entryMax = 1.0;
				}

				if (!Double.IsNaN(entryMin))
				{
					min = Math.Min(min, entryMin);
				}
				if (!Double.IsNaN(entryMax))
				{
					max = Math.Max(max, entryMax);
				}
			}
			// No entry supplied a bound, so the range is left as it was.
			if (min > max)
			{
				return;
			}
			// A flat range grows by 1 each way, 5 to 5 becoming 4 to 6; otherwise each side grows
			// by the span times AxisGrowBy, so 0 to 10 becomes -10g to 10 + 10g for a factor g.
			if (min == max)
			{
				min--;
				max++;
			}
			else
			{
				double dif = max - min;
				double grow = dif * SurfaceConstants.AxisGrowBy;
				min -= grow;
				max += grow;
			}
			SetRange(min, max);
			// With an infinite bound IncrementStep keeps its old value; otherwise it is a
			// twentieth of the stored range.
			if (Double.IsNegativeInfinity(m_MinValue) || Double.IsPositiveInfinity(m_MaxValue))
			{
				return;
			}
			IncrementStep = (m_MaxValue - m_MinValue) / Steps;
			OnPropertyChanged(() => IncrementStep);
		}

	}
}
