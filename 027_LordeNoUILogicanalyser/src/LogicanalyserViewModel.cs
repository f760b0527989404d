/*
 * Drives a logic-analyser tab that shows two kinds of chart for the active, non-compare data sets.
 * Up to three reference charts (volume flow, sound speed, amplitude) and one binary diagram built
 * from series whose unit GPP is Bit. Display flags live in CurrentConfig.LogicAnalyserView: each
 * setter writes the flag, raises change notification and rebuilds only the diagrams that depend on
 * it. UpdateView applies the channel filter to every data set's series view, then rebuilds the
 * reference configs, recomputes the per-series enabled states and rebuilds the binary config, in
 * that order, because AddBinarySeries reads those enabled states. Rows the user hides are kept in
 * DeactivatedLogicGraphs, keyed by logger column id and channel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Logicanalyser
{
	public class LogicanalyserViewModel : TabViewModelBase
	{
		#region Objekte
		/// <summary>
		/// Channel selection whose Channels list decides which series pass the filter set in
		/// UpdateView; any ChannelChanged event triggers a full UpdateView.
		/// </summary>
		private readonly ChannelSelectionViewModel m_ChannelFilter;            
		/// <summary>
		/// The collection is replaced, never edited in place, by UpdateReferenceDiagramConfigs and
		/// Reset, so bindings see a new set only through the property notification.
		/// </summary>
		private ObservableCollection<DiagramConfigMeasurementViewModel> m_ReferenceDiagramConfigsCollection = new ObservableCollection<DiagramConfigMeasurementViewModel>();
		private GridLength m_ReferenceDiagramsSize;
		/// <summary>
		/// Last non-zero binary row height; BinaryDiagramSize reports 0 star instead while the
		/// binary config is hidden, but WriteConfiguration always uses this stored value.
		/// </summary>
		private GridLength m_BinaryDiagramSize;            
		private DiagramConfigLogicAnalyzerViewModel m_BinarySeriesDiagramConfig;
		/// <summary>
		/// Recreated by AddBinarySeries with one item per binary series, each carrying the user's
		/// visibility choice for that column and channel.
		/// </summary>
		private ObservableCollection<BinaryDiagramConfigMeasurementViewModel> m_BinaryLoggerColsInDataSet;
		/// <summary>
		/// Per binary series, whether it holds usable data. Filled only while HideDisabledRows is
		/// true and left empty otherwise; NewDataArrived can later switch an entry from false to
		/// true.
		/// </summary>
		private readonly Dictionary<SeriesOfMeasurementViewModel, bool> m_SeriesEnabledStateDictionary = new Dictionary<SeriesOfMeasurementViewModel, bool>();
		/// <summary>
		/// The exact series that LazyInitialize subscribed to, kept so Reset detaches from the same
		/// instances even if BinarySeries yields different ones by then.
		/// </summary>
		private List<SeriesOfMeasurementViewModel> m_SeriesForUnregister = new List<SeriesOfMeasurementViewModel>();

		/// <summary>
		/// Raised by UpdateTabVisibility only when IsVisible actually flips.
		/// </summary>
		public event EventHandler<EventArgs> VisibilityChangedEvent;

		#endregion
		#region Parameterlose Konstruktoren
		[Obsolete("For WPF XAML Binding only")]
		public LogicanalyserViewModel()
			: base(TabTypes.LogicAnalyser, TabUpdateType.DataSet, () => "LogicAnalyzerInDesigner", true, false, true)
		{
		}

		#endregion
		#region Parameterkonstruktor 1 (ViewModel)
		public LogicanalyserViewModel(ChannelSelectionViewModel channelFilter)
			: base(TabTypes.LogicAnalyser, TabUpdateType.DataSet, () => LordeNo.Localization.UI.UI.LogicanalyserView, true, false, true)
		{
			m_ChannelFilter = channelFilter;
			m_ChannelFilter.ChannelChanged += (sender, args) => UpdateView();
			DesignerProperties.GetIsInDesignMode(new DependencyObject());
		}

		#endregion
		#region Methoden
		#region Public
		/// <summary>
		/// Inspektion angezeigt wird
		/// </summary>
		public bool IsInspectionExpanded
		{
			get
			{
				// In the designer there is no loaded configuration, so this and the other flag
				// getters return true instead of reading CurrentConfig.
				if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
				{
					return true;
				}
				return CurrentConfig.LogicAnalyserView.IsInspectionExpanded;
			}
			set
			{
				// Setting the same value returns early, so no notification or rebuild happens for
				// a no-op assignment.
				if (CurrentConfig.LogicAnalyserView.IsInspectionExpanded == value) return;
				CurrentConfig.LogicAnalyserView.IsInspectionExpanded = value;
				OnPropertyChanged(() => IsInspectionExpanded);
			}
		}

		/// <summary>
		/// Einstellungen angezeigt wird
		/// </summary>
		public bool IsConfigurationExpanded
		{
			get
			{
				if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
				{
					return true;
				}
				return CurrentConfig.LogicAnalyserView.IsConfigurationExpanded;
			}
			set
			{
				if (CurrentConfig.LogicAnalyserView.IsConfigurationExpanded == value) return;
				CurrentConfig.LogicAnalyserView.IsConfigurationExpanded = value;
				OnPropertyChanged(() => IsConfigurationExpanded);
			}
		}

		/// <summary>
		/// size of reference-diagrams
		/// </summary>
		public GridLength ReferenceDiagramsSize
		{
			get { return m_ReferenceDiagramsSize; }
			set
			{
				if (value == m_ReferenceDiagramsSize)
				{
					return;
				}
				// Zero-length values are dropped, so a collapsed row never overwrites the stored
				// size. For example, if the stored binary share is 1, Initialize's reference size
				// of 0 is ignored here and the previous value stays.
				if (value.Value.Equals(0d))
				{
					return;
				}
				m_ReferenceDiagramsSize = value;
				OnPropertyChanged(() => ReferenceDiagramsSize);
			}
		}

		/// <summary>
		/// size of binary-diagram
		/// </summary>
		public GridLength BinaryDiagramSize
		{
			get
			{
				// With no visible binary diagram the row collapses to 0 star, while
				// m_BinaryDiagramSize keeps the user's size for when series reappear.
				return !m_BinarySeriesDiagramConfig.IsVisible ? new GridLength(0d, GridUnitType.Star) : m_BinaryDiagramSize;
			}
			set
			{
				if (value == m_BinaryDiagramSize)
				{
					return;
				}
				if (value.Value.Equals(0d))
				{
					return;
				}
				m_BinaryDiagramSize = value;
				OnPropertyChanged(() => BinaryDiagramSize);
			}
		}

		public ObservableCollection<DiagramConfigMeasurementViewModel> ReferenceDiagramConfigsCollection
		{
			get { return m_ReferenceDiagramConfigsCollection; }
		}

		public ObservableCollection<BinaryDiagramConfigMeasurementViewModel> BinaryLoggerColsInDataSet
		{
			get { return m_BinaryLoggerColsInDataSet; }
		}

		public DiagramConfigLogicAnalyzerViewModel BinarySeriesDiagramConfig
		{
			get { return m_BinarySeriesDiagramConfig; }
		}

		/// <summary>
		/// Builds a fresh list on every get, containing the reference diagrams in order and then
		/// the binary diagram last. This is why the update methods raise notification for this
		/// property.
		/// </summary>
		public ObservableCollection<DiagramConfigWithEntriesViewModel> DiagramsForInspection
		{
			get
			{
				var list = new ObservableCollection<DiagramConfigWithEntriesViewModel>();
				foreach (var diaConfig in m_ReferenceDiagramConfigsCollection)
				{
					list.Add(diaConfig);
				}
				list.Add(m_BinarySeriesDiagramConfig);
				return list;
			}
		}

		public DiagramConfigWithEntriesViewModel FirstDiagramForInspection
		{
			// Because the binary diagram comes last, it is returned only when no reference diagram
			// is visible; the result is null if none are visible.
			get { return DiagramsForInspection.FirstOrDefault(oneElem => oneElem.IsVisible); }
		}

		public bool ReferenceDiagramsDisabled
		{
			get { return !m_ReferenceDiagramConfigsCollection.Any(); }
		}

		public string VolumeFlowText
		{
			// The logger column is mapped to a resource id, which is then looked up as localized
			// text.
			get { return GetDescriptionFromLoggerCol(ELoggerCol.VolumeFlow); }
		}

		public string AmplitudeText
		{
			get { return GetDescriptionFromLoggerCol(ELoggerCol.Amplitude); }
		}

		public string SoundSpeedText
		{
			get { return GetDescriptionFromLoggerCol(ELoggerCol.SoundSpeed); }
		}


		/// <summary>
		/// Ist Volumenfluss in geloggten Daten vorhanden?
		/// </summary>
		public bool IsVolumeFlowAvailable
		{
			get
			{
				// Reads the filtered MeasurementSeriesView, so a column carried only by channels
				// that are filtered out counts as unavailable.
				return
					ActiveAndNonCompareSetsSorted
					.SelectMany(ds => ds.MeasurementSeriesView.OfType<SeriesOfMeasurementViewModel>())
					.Any(series => series.Property.MeasurementProperty == ELoggerCol.VolumeFlow);
			}
		}

		/// <summary>
		/// Ist Amplitude in geloggten Daten vorhanden?
		/// </summary>
		public bool IsAmplitudeAvailable
		{
			get
			{
				return
					ActiveAndNonCompareSetsSorted
					.SelectMany(ds => ds.MeasurementSeriesView.OfType<SeriesOfMeasurementViewModel>())
					.Any(series => series.Property.MeasurementProperty == ELoggerCol.Amplitude);
			}
		}

		/// <summary>
		/// Ist Schallgeschwindigkeit in geloggten Daten vorhanden?
		/// </summary>
		public bool IsSoundSpeedAvailable
		{
			get
			{
				return
					ActiveAndNonCompareSetsSorted
					.SelectMany(ds => ds.MeasurementSeriesView.OfType<SeriesOfMeasurementViewModel>())
					.Any(series => series.Property.MeasurementProperty == ELoggerCol.SoundSpeed);
			}
		}

		/// <summary>
		/// Flag for the visibility of the volume-flow diagram
		/// </summary>
		public bool ShowVolumeFlow
		{
			get
			{
				if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
				{
					return true;
				}
				return CurrentConfig.LogicAnalyserView.ShowVolumeFlow;
			}
			set
			{
				if (CurrentConfig.LogicAnalyserView.ShowVolumeFlow == value) return;
				CurrentConfig.LogicAnalyserView.ShowVolumeFlow = value;
				OnPropertyChanged(() => ShowVolumeFlow);
				// Reference diagrams are built from this flag, so they are rebuilt immediately.
				UpdateReferenceDiagramConfigs();
			}
		}

		/// <summary>
		/// Flag for the visibility of the amplitude diagram
		/// </summary>
		public bool ShowAmplitude
		{
			get
			{
				if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
				{
					return true;
				}
				return CurrentConfig.LogicAnalyserView.ShowAmplitude;
			}
			set
			{
				if (CurrentConfig.LogicAnalyserView.ShowAmplitude == value) return;
				CurrentConfig.LogicAnalyserView.ShowAmplitude = value;
				OnPropertyChanged(() => ShowAmplitude);
				UpdateReferenceDiagramConfigs();
			}
		}

		/// <summary>
		/// Flag for the visibility of sound speed diagram
		/// </summary>
		public bool ShowSoundSpeed
		{
			get
			{
				if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
				{
					return true;
				}
				return CurrentConfig.LogicAnalyserView.ShowSoundSpeed;
			}
			set
			{
				if (CurrentConfig.LogicAnalyserView.ShowSoundSpeed == value) return;
				CurrentConfig.LogicAnalyserView.ShowSoundSpeed = value;
				OnPropertyChanged(() => ShowSoundSpeed);
				UpdateReferenceDiagramConfigs();
			}
		}

		/// <summary>
		/// Flag for the visibility of the chart markers
		/// </summary>
		public bool ShowChartMarkers
		{
			get
			{
				if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
				{
					return true;
				}
				return CurrentConfig.LogicAnalyserView.ShowChartMarkers;
			}
			set
			{
				if (CurrentConfig.LogicAnalyserView.ShowChartMarkers == value) return;
				CurrentConfig.LogicAnalyserView.ShowChartMarkers = value;
				OnPropertyChanged(() => ShowChartMarkers);
				UpdateBinaryDiagramConfig();
			}
		}

		/// <summary>
		/// Flag showing if disabled rows should not be displayed
		/// </summary>
		public bool HideDisabledRows
		{
			get
			{
				if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
				{
					return true;
				}
				return CurrentConfig.LogicAnalyserView.AutoDeactivateGraphs;
			}
			set
			{
				if (CurrentConfig.LogicAnalyserView.AutoDeactivateGraphs == value) return;
				CurrentConfig.LogicAnalyserView.AutoDeactivateGraphs = value;
				OnPropertyChanged(() => HideDisabledRows);
				// Order matters: the enabled-state dictionary must be recomputed, or cleared when
				// the flag goes off, before AddBinarySeries reads it inside
				// UpdateBinaryDiagramConfig.
				UpdateSeriesEnabledStates();
				UpdateBinaryDiagramConfig();
			}
		}

		public bool ShowLogicAnalyserRowConfig
		{
			get
			{
				// The manual row-configuration panel appears only when rows are not hidden
				// automatically and at least one binary column exists.
				return !HideDisabledRows && m_BinaryLoggerColsInDataSet.Any();
			}
		}

		public override void WriteConfiguration()
		{
			if (InitializationState == InitializeState.Uninitialized) return;
			// Stores the binary row's share of the total height. For example, binary 0.3 star with
			// reference 0.7 star gives 0.3 / (0.7 + 0.3) = 0.3. It is skipped while uninitialized,
			// so default sizes never overwrite a saved ratio.
			CurrentConfig.LogicAnalyserView.LogicAnalyserChartSize = m_BinaryDiagramSize.Value / (ReferenceDiagramsSize.Value + m_BinaryDiagramSize.Value);
		}

		protected override void Reset()
		{
			// Old reference configs are unsubscribed before the collection is dropped, as in
			// UpdateReferenceDiagramConfigs.
			foreach (var refConfig in m_ReferenceDiagramConfigsCollection)
			{
				refConfig.Unsubscribe();
			}

			m_ReferenceDiagramConfigsCollection = new ObservableCollection<DiagramConfigMeasurementViewModel>();

			if (m_BinarySeriesDiagramConfig != null)
			{
				m_BinarySeriesDiagramConfig.Unsubscribe();
			}

			m_BinarySeriesDiagramConfig = null;

			// Detaches the data handler from the series subscribed in LazyInitialize.
			foreach (var series in m_SeriesForUnregister)
			{
				series.NewDataArrived -= NewDataArrived;
			}

			// Tab visibility is recomputed from whatever binary series remain after the reset.
			UpdateTabVisibility();
		}

		protected override void Initialize()
		{
			// The stored ratio r is the binary share. For example, r = 0.25 gives the reference
			// row 0.75 star and the binary row 0.25 star. The binary field is set directly,
			// bypassing the setter's zero check and notification.
			ReferenceDiagramsSize = new GridLength(1d - CurrentConfig.LogicAnalyserView.LogicAnalyserChartSize, GridUnitType.Star);
			m_BinaryDiagramSize = new GridLength(CurrentConfig.LogicAnalyserView.LogicAnalyserChartSize, GridUnitType.Star);

			UpdateTabVisibility();
		}

		protected override void LazyInitialize()
		{
			// UpdateView runs first so the channel filter is in place before BinarySeries is
			// enumerated; the list copy then fixes which series are subscribed.
			UpdateView();
			m_SeriesForUnregister = new List<SeriesOfMeasurementViewModel>(BinarySeries);
			foreach (var series in m_SeriesForUnregister)
			{
				series.NewDataArrived += NewDataArrived;
			}
		}

		protected override void ReInitialize()
		{
			UpdateView();
		}

		private void UpdateView()
		{
			foreach (var dataSet in ActiveAndNonCompareSetsSorted)
			{
				// Replaces any earlier filter on the view. A series passes when its channel is
				// active, or when the channel selection does not list that channel at all.
				dataSet.MeasurementSeriesView.Filter = o =>
				{
					var series = (SeriesOfMeasurementViewModel)o;

					var channel = m_ChannelFilter.Channels.FirstOrDefault(c => c.ChannelId == series.Channel.ChannelId);
					var isSelected = channel == null || channel.IsActive;

					return isSelected;
				};
			}

			// The reference configs, enabled states and binary config are rebuilt in this order
			// because the binary rebuild depends on the enabled states.
			UpdateReferenceDiagramConfigs();
			UpdateSeriesEnabledStates();
			UpdateBinaryDiagramConfig();
		}
		#endregion

		#region Privat

		private IEnumerable<SeriesOfMeasurementViewModel> BinarySeries
		{
			get
			{
				// Lazy query, evaluated again on each enumeration. It takes filtered Bit-unit
				// series and merges duplicates from several data sets with DefaultComparer, so
				// each appears once.
				var series =
					ActiveAndNonCompareSetsSorted
					.SelectMany(ds => ds.MeasurementSeriesView.OfType<SeriesOfMeasurementViewModel>())
					.Where(series0 => series0.Unit.GPP.Equals(GPP.Bit))
					.Distinct(SeriesOfMeasurementViewModel.DefaultComparer);
				return series;
			}
		}

		private void NewDataArrived(object sender, NewDataArrivedEventArgs e)
		{
			// Reacts only while the tab is active, and only for series tracked in the dictionary
			// (that is, in hide mode) that are still marked disabled.
			if (!IsActive) return;
			var series = sender as SeriesOfMeasurementViewModel;
			if (series == null) return;
			if (!m_SeriesEnabledStateDictionary.ContainsKey(series)) return;
			if (m_SeriesEnabledStateDictionary[series]) return; // entry is already set to enabled

			// are there valid values now?
			var anyValue = e.Values.Any(val => val > 0d);
			if (!anyValue) return;

			m_SeriesEnabledStateDictionary[series] = anyValue; // any Value != null sets this to enabled
			// Once enabled, a series stays enabled until the next UpdateSeriesEnabledStates clears
			// the dictionary.
			UpdateBinaryDiagramConfig();
		}

		private void UpdateReferenceDiagramConfigs()
		{
			// Diagrams are built into a new collection with positions 1, 2, 3 in the order volume
			// flow, sound speed, amplitude; any that are hidden or absent are skipped and the
			// later ones move up.
			var builderDiagrams = new ObservableCollection<DiagramConfigMeasurementViewModel>();

			AddReferenceDiagram(builderDiagrams, ShowVolumeFlow, ELoggerCol.VolumeFlow);
			AddReferenceDiagram(builderDiagrams, ShowSoundSpeed, ELoggerCol.SoundSpeed);
			AddReferenceDiagram(builderDiagrams, ShowAmplitude, ELoggerCol.Amplitude);

			// The old configs are unsubscribed only after the new ones are built, then replaced
			// wholesale.
			foreach (var refConfig in m_ReferenceDiagramConfigsCollection)
			{
				refConfig.Unsubscribe();
			}
			m_ReferenceDiagramConfigsCollection = builderDiagrams;
			OnPropertyChanged(() => ReferenceDiagramConfigsCollection);

			OnPropertyChanged(() => ReferenceDiagramsDisabled);

			OnPropertyChanged(() => DiagramsForInspection);
			OnPropertyChanged(() => FirstDiagramForInspection);
		}

		private void UpdateSeriesEnabledStates()
		{
			// Cleared on every call. With HideDisabledRows off it stays empty, and AddBinarySeries
			// uses the user's visibility choices instead.
			m_SeriesEnabledStateDictionary.Clear();
			if (!HideDisabledRows) return;

			foreach (var series in BinarySeries.Distinct())
			{
				// Checks the unfiltered MeasurementSeries of every active set: a series is enabled
				// if any series with the same channel and measurement property has non-null data.
				var nonNullValues = ActiveAndNonCompareSetsSorted.SelectMany(s => s.MeasurementSeries).Any(ms => ms.Channel.ChannelId == series.Channel.ChannelId // same channel
					&& ms.Property.MeasurementProperty.Equals(series.Property.MeasurementProperty) // same MeasurementProperty
					&& ms.IsAnyDataNotNull()); // with values other than null

				m_SeriesEnabledStateDictionary.Add(series, nonNullValues);
			}
		}

		private void UpdateBinaryDiagramConfig()
		{
			if (m_BinarySeriesDiagramConfig != null)
			{
				// remove old config if there is one
				m_BinarySeriesDiagramConfig.Unsubscribe();
			}

			// A new config object is created on each rebuild rather than cleared, so views bound
			// to BinarySeriesDiagramConfig rely on the notification below.
			m_BinarySeriesDiagramConfig = new DiagramConfigLogicAnalyzerViewModel();
			AddBinarySeries();


			OnPropertyChanged(() => ShowLogicAnalyserRowConfig);
			OnPropertyChanged(() => BinarySeriesDiagramConfig);
			OnPropertyChanged(() => DiagramsForInspection);
			OnPropertyChanged(() => FirstDiagramForInspection);
		}

		#region AddingDiagrams
		/// <summary>
		/// baut ein Diagramm Kanalunabhängige Loggergrößen
		/// </summary>
		/// <param name="diagrams">The builder diagrams.</param>
		/// <param name="show">if set to <c>true</c> [show].</param>
		/// <param name="loggerCol">The logger col.</param>
		private void AddReferenceDiagram(ObservableCollection<DiagramConfigMeasurementViewModel> diagrams, bool show, ELoggerCol loggerCol)
		{
			if (!show) return;

			// die Loggergröße ist in keiner Messreihe vorhanden
			if (ActiveAndNonCompareSetsSorted.SelectMany(ds => ds.MeasurementSeries).All(series => series.Property.MeasurementProperty != loggerCol))
			{
				// kein Diagramm erzeugen
				return;
			}

			// Position is 1-based from the current count: the first diagram added gets 1, the next
			// gets 2.
			var diagram = new DiagramConfigMeasurementViewModel(ChartInteractionMode.Full)
			{
				Position = diagrams.Count + 1,
				Property = loggerCol,
				ShowXAxis = false,
				MinPixelHeight = 50d
			};

			foreach (var entry in diagram.Entries)
			{
				// An entry is shown if any filtered series shares its channel, whatever that
				// series' property is.
				entry.IsVisible = ActiveAndNonCompareSetsSorted.SelectMany(ds => ds.MeasurementSeriesView.OfType<SeriesOfMeasurementViewModel>()).Any(series => series.Channel.ChannelId == entry.Channel.ChannelId);
			}

			diagrams.Add(diagram);
		}

		private void AddBinarySeries()
		{
			var deactivatedLoggerConfigCollection = CurrentConfig.LogicAnalyserView.DeactivatedLogicGraphs;
			m_BinaryLoggerColsInDataSet = new ObservableCollection<BinaryDiagramConfigMeasurementViewModel>();

			foreach (var series in BinarySeries)
			{
				var col = (uint)series.Property.MeasurementProperty;
				var channel = series.Channel.ChannelId;
				// A row is visible unless DeactivatedLogicGraphs holds an entry with the same
				// column id and channel.
				var isVisible = !deactivatedLoggerConfigCollection.Any(d => d.PropertyLoggerColId == col && d.Channel == channel);
				var newItem = new BinaryDiagramConfigMeasurementViewModel(series, isVisible);
				// Every rebuild creates new items with fresh subscriptions, so a visibility toggle
				// always arrives from the current items.
				newItem.VisibilityChanged += BinaryLoggerColsVisibilityChanged;

				m_BinaryLoggerColsInDataSet.Add(newItem);
			}

			IEnumerable<SeriesOfMeasurementViewModel> seriesToBeSet = null;
			// In manual mode the user's visibility choices select the series; in automatic mode
			// the enabled-state dictionary does, and the user's choices are ignored.
			if (!HideDisabledRows)
			{
				seriesToBeSet = m_BinaryLoggerColsInDataSet.Where(oneElem => oneElem.IsVisible).Select(col => col.Series);
			}
			else
			{
				seriesToBeSet = m_SeriesEnabledStateDictionary.Where(oneElem => oneElem.Value).Select(pair => pair.Key);
			}

			foreach (var series in seriesToBeSet)
			{
				m_BinarySeriesDiagramConfig.AddSeries(series);
			}

			// The diagram is hidden when no series were added, which makes BinaryDiagramSize
			// collapse to 0 star.
			m_BinarySeriesDiagramConfig.IsVisible = m_BinarySeriesDiagramConfig.HasEntries;

			OnPropertyChanged(() => BinaryDiagramSize);
		}

		private void BinaryLoggerColsVisibilityChanged(object sender, EventArgs e)
		{
			var item = sender as BinaryDiagramConfigMeasurementViewModel;
			var series = item.Series;

			var col = (uint)series.Property.MeasurementProperty;
			var channel = series.Channel.ChannelId;
			var config = CurrentConfig.LogicAnalyserView;
			var deactivatedLoggerConfigCollection = config.DeactivatedLogicGraphs;

			// Hiding adds one DeactivatedLogicGraphs entry and showing removes it; both early
			// returns skip the rebuild when the stored setting already matches.
			if (!item.IsVisible)
			{
				var foundSetting = deactivatedLoggerConfigCollection.FirstOrDefault(d => d.PropertyLoggerColId == col && d.Channel == channel);

				if (foundSetting != null)
				{
					// Diagramm ist schon inaktiv
					return;
				}

				var newSetting = config.AddNewDeactivatedLogicGraph();
				newSetting.PropertyLoggerColId = col;
				newSetting.Channel = channel;
			}
			else
			{
				var foundSetting = deactivatedLoggerConfigCollection.FirstOrDefault(d => d.PropertyLoggerColId == col && d.Channel == channel);

				if (foundSetting == null)
				{
					// Diagramm ist nicht deaktiviert, also ist nichts zu tun
					return;
				}

				config.DeleteDeactivatedLogicGraph(foundSetting);
			}

			// The rebuild re-reads DeactivatedLogicGraphs and creates new items, replacing the
			// item that raised this event.
			UpdateBinaryDiagramConfig();
			OnPropertyChanged(() => BinaryLoggerColsInDataSet);
		}
		#endregion

		private static string GetDescriptionFromLoggerCol(ELoggerCol loggerCol)
		{
			var rid = ColConversions.GetRIDFromLoggerCol(loggerCol);
			return Localizator.GetDescriptionFromRID(rid);
		}

		private void UpdateTabVisibility()
		{
			// The tab is visible exactly when at least one binary series survives the channel
			// filter.
			var currentBitFieldIsVisible = BinarySeries.Any();

			if (currentBitFieldIsVisible == IsVisible)
			{
				return;
			}

			IsVisible = currentBitFieldIsVisible;

			if (VisibilityChangedEvent == null)
			{
				return;
			}

			VisibilityChangedEvent(this, EventArgs.Empty);
		}
		#endregion
		#endregion
	}
}
