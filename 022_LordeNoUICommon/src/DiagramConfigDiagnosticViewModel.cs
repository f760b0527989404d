/*
 * Builds a diagnostic chart for one logger column. For each used channel it finds the active data
 * set's series for that column and places it as a box at a computed horizontal center on one
 * shared axis. Initialize rebuilds the entries whenever the column or the channel list changes,
 * and the quality state is then taken from the first entry only; Entry_QualityChanged re-derives
 * it when an entry toggles quality. Visibility combines IsVisible with a temporary flag that is
 * set when a loaded diagram has no data. Setting XVisibleRange raises VisibleRangeChangedEvent,
 * and a clipboard command exports the chart after briefly switching axis visibility and
 * interaction mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using LordeNo.Contracts.Common;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using SciChart.Charting;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
    public class DiagramConfigDiagnosticViewModel : DiagramConfigMovableViewModel
    {
        #region Fields

        /// <summary>
        /// Logger column whose series are shown; Initialize compares it with each series'
        /// MeasurementProperty when looking up entries.
        /// </summary>
        private ELoggerCol m_Property;

        private bool m_IsTemporarelyInvisible;

        private DoubleRange m_XVisibleRange;

        /// <summary>
        /// Channel ids in display order; their count fixes the box layout in Initialize.
        /// </summary>
        private IEnumerable<string> m_UsedChannels;

        #endregion

        #region Public Events

        /// <summary>
        /// Raised after XVisibleRange takes new bounds, not when equal bounds are assigned again.
        /// </summary>
        public event EventHandler<EventArgs> VisibleRangeChangedEvent;

        #endregion

        #region Public Properties

        /// <summary>
        /// Changing the column turns visibility and quality back on, rebuilds the entries for the
        /// new column, and then clears any temporary invisibility through DiagramChanged.
        /// </summary>
        public ELoggerCol Property
        {
            get
            {
                return m_Property;
            }
            set
            {
                if (value == m_Property) return;
                m_Property = value;
                OnPropertyChanged(() => Property);

                IsVisible = true;
                IsQualityEnabled = true;

                // Calls the base overload with no quality series and no axis before the entries
                // are rebuilt.
                SetQuality(null, null);
                Initialize();

                UpdateProperties();
                DiagramChanged();
            }
        }

        public bool IsTemporarelyInvisible
        {
            get
            {
                return m_IsTemporarelyInvisible;
            }
            set
            {
                if (value == m_IsTemporarelyInvisible) return;
                m_IsTemporarelyInvisible = value;
                // Setting the flag to true forces IsVisible off, while clearing it leaves
                // IsVisible as it is, so visibility is not restored automatically.
                IsVisible &= !m_IsTemporarelyInvisible;
                OnPropertyChanged(() => IsTemporarelyInvisible);
            }
        }
        public DoubleRange XVisibleRange
        {
            get
            {
                return m_XVisibleRange;
            }
            set
            {
                // Bounds are compared by value, so assigning an equal range raises no
                // notifications.
                if (value != null && m_XVisibleRange != null &&
                    value.Min == m_XVisibleRange.Min &&
                    value.Max == m_XVisibleRange.Max)
                    return;

                // Stores a new instance built from the bounds rather than the caller's object.
                m_XVisibleRange = new DoubleRange(value.Min, value.Max);
                OnPropertyChanged(() => XVisibleRange);

                // The delegate is copied before the null check so that a handler removed in
                // between cannot lead to a null call.
                var visibleRangeChangedEvent = VisibleRangeChangedEvent;
                if (visibleRangeChangedEvent != null) visibleRangeChangedEvent(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The diagram draws on the first axis, which the private constructor adds as "0".
        /// </summary>
        public AxisConfigurationViewModel AxisConfig
        {
            get
            {
                return AxisConfigs.First();
            }
        }

        #endregion

        #region Public Collection Properties

        public ObservableCollection<DiagramEntryDiagnosticViewModel> Entries { get; private set; }

        public IList<DiagnosticsLabelInfo> LabelInfos { get; private set; }
        #endregion

        #region Public Read Only Properties

        public bool IsQualityEnabled { get; private set; }

        /// <summary>
        /// Only the first entry's series decides whether quality data exists, and any hidden state
        /// or an empty diagram makes this false.
        /// </summary>
        public bool IsQualityAvailable
        {
            get
            {
                return IsVisible && !IsTemporarelyInvisible &&
                    Entries.Any() &&
                    Entries.First().Series.HasQuality;
            }
        }

        /// <summary>
        /// Box width as a fraction of the chart width, derived from the number of used channels in
        /// Initialize.
        /// </summary>
        public double BoxWidth { get; private set; }

        /// <summary>
        /// BoxWidth divided by the number of non-setup compare sets plus two; see Initialize.
        /// </summary>
        public double RelativeBoxToChartWidth { get; private set; }

        public CopyToClipBoardViewModel CopyToClipBoardViewModel { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Shared setup for the public constructors: it writes the visibility field directly,
        /// creates the single axis and the clipboard command, and builds the data-set labels once.
        /// The entries are filled afterwards by the public constructors through Initialize.
        /// </summary>
        private DiagramConfigDiagnosticViewModel(
          ELoggerCol property, IEnumerable<string> usedChannels,
          bool qualityEnabled, bool isVisible)
          : base(ChartInteractionMode.NoXAxisZoom)
        {
            m_IsVisible = isVisible;
            m_XVisibleRange = new DoubleRange();
            m_Property = property;
            IsQualityEnabled = qualityEnabled;
            m_UsedChannels = usedChannels;

            Entries = new ObservableCollection<DiagramEntryDiagnosticViewModel>();

            var axisCfg = new AxisConfigurationViewModel("0");
            AxisConfigs.Add(axisCfg);

            CopyToClipBoardViewModel = new CopyToClipBoardViewModel(
              new RelayCommand(OnExportToClipboardCommand, Logic.ApplicationReportManager), 
              false);

            UpdateLabels();
        }

        public DiagramConfigDiagnosticViewModel(
          ICompareTrendDiagramConfig config,
          IEnumerable<string> usedChannels, IEnumerable<string> unusedChannels)
          : this((ELoggerCol)config.ColId, usedChannels, config.Quality, config.Show)
        {
            // Both sizes come from the saved configuration and are set before the entries are
            // built.
            m_MinPixelHeight = config.MinDiagramSize;
            m_RelativeHeight = config.DiagramSize;

            Initialize();

            // The series are empty if the diagram is loaded from file
            if (!Entries.Any())
            {
                // If no series is available for the unused channels, mark the diagram invisible
                SeriesOfMeasurementViewModel binarySeries = null;
                // Stops at the first unused channel that has a series for this column. If no
                // unused channel has one, the diagram is hidden temporarily, which also clears
                // IsVisible.
                foreach (var unusedChannel in unusedChannels)
                {
                    binarySeries = ActiveDataSet.MeasurementSeries.FirstOrDefault(
                      oneElem =>
                        oneElem.Channel.ChannelId == unusedChannel &&
                        oneElem.Property.MeasurementProperty == m_Property);

                    if (binarySeries != null) break;
                }

                if (binarySeries == null) IsTemporarelyInvisible = true;
            }
        }

        /// <summary>
        /// Creates a visible diagram with quality enabled for the given column.
        /// </summary>
        public DiagramConfigDiagnosticViewModel(ELoggerCol property, IEnumerable<string> usedChannels)
          : this(property, usedChannels, true, true)
        {
            Initialize();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces the channel list and rebuilds the entries; unlike the Property setter, it
        /// leaves IsVisible and the temporary flag untouched.
        /// </summary>
        public void Update(IEnumerable<string> usedChannels)
        {
            m_UsedChannels = usedChannels;
            SetQuality(null, null);
            Initialize();
            UpdateProperties();
        }

        #endregion

        /// <summary>
        /// Initialize subscribes this handler on every entry it creates; it recomputes the quality
        /// state and axis range, then ends temporary invisibility.
        /// </summary>
        private void Entry_QualityChanged(object sender, EventArgs e)
        {
            SetQuality();
            DiagramChanged();
        }

        /// <summary>
        /// The X axis is shown and interaction is set to Static only for the export, and both are
        /// then set back to their earlier values.
        /// </summary>
        private void OnExportToClipboardCommand()
        {
            var initialXAxisVisibility = ShowXAxis;
            SetShowXAxisSilently(true);
            var originalInteractionMode = InteractionMode;
            InteractionMode = ChartInteractionMode.Static;

            var exportDiagnosticChartViewModel = new ExportDiagnosticChartViewModel(
              this,
              (int) CopyToClipBoardViewModel.ExportSize.Width,
              (int) CopyToClipBoardViewModel.ExportSize.Height, 
              Enumerable.Empty<ImageContext>());

            exportDiagnosticChartViewModel.CopyToClipboard(
                (int) CopyToClipBoardViewModel.ExportSize.Width,
              (int) CopyToClipBoardViewModel.ExportSize.Height);

            SetShowXAxisSilently(initialXAxisVisibility);
            InteractionMode = originalInteractionMode;
        }

        /// <summary>
        /// Clears and rebuilds Entries and the axis links, creating one entry for each used channel
        /// that has a series for m_Property in the active data set.
        /// </summary>
        private void Initialize()
        {
            AxisConfig.AutoRange = true;

            // Each entry is removed from both the axis links and the collection, so neither keeps
            // a stale entry.
            while (Entries.Any())
            {
                var entry = Entries.First();
                AxisConfig.LinkedEntries.Remove(entry);
                Entries.Remove(entry);
            }

            var numberOfColumnsPerDataSet = m_UsedChannels.Count();
            // Each channel takes 4 columns, with 2-column gaps between channels plus 3 header and
            // 3 footer columns. For 2 channels this gives 8 + 2 + 6 = 16 columns, so one column is
            // 1/16 of the width.
            var columnsPerDataSets = numberOfColumnsPerDataSet * 4 + (numberOfColumnsPerDataSet - 1) * 2 + 3 + 3; // 3 columns header, 3 columns footer
            var relativeColumnWidth = 1.0 / columnsPerDataSets;

            BoxWidth = relativeColumnWidth * 4;
            var xStart = relativeColumnWidth * 3;
            var distToNextBox = relativeColumnWidth * 2;

            // With one non-setup compare set the divisor is 3, so a 0.25 box gives about 0.083.
            RelativeBoxToChartWidth = BoxWidth / (NonSetupCompareSets.Count() + 1 + 1);

            var boxCounter = 0;
            foreach (var channel in m_UsedChannels)
            {
                // The -0.5 shift centers the layout on zero. With 2 channels, BoxWidth is 0.25,
                // the start is 0.1875 and the spacing is 0.125, which gives centers of -0.1875 and
                // 0.1875.
                var xCenter = xStart + boxCounter * (BoxWidth + distToNextBox) + BoxWidth * 0.5 - 0.5;
                // The counter advances even when no series is found, so a channel without data
                // still keeps its slot, which stays empty.
                boxCounter++;

                var series = ActiveDataSet.MeasurementSeries.FirstOrDefault(
                  oneElem =>
                    oneElem.Channel.ChannelId == channel &&
                    oneElem.Property.MeasurementProperty == m_Property);

                if (series != null)
                {
                    var entry = new DiagramEntryDiagnosticViewModel(series, false, xCenter);
                    entry.QualityChanged += Entry_QualityChanged;
                    AxisConfig.LinkedEntries.Add(entry);
                    Entries.Add(entry);
                }
            }

            // Only the first entry is checked. If its series has no quality, quality is switched
            // off for the diagram until the Property setter turns it on again.
            if (Entries.Any() && IsQualityEnabled)
            {
                var entry = Entries.First();
                if (!entry.Series.HasQuality)
                {
                    IsQualityEnabled = false;
                }
                else
                {
                    entry.UseQuality = true;
                }
            }

            if (Entries.Any())
            {
                // Midpoint of the axis bounds (for example 0.5 for a 0..1 axis), which is passed
                // to every entry for its invalid Y values.
                var discreteMiddleLine = (AxisConfig.MinValue + AxisConfig.MaxValue) * 0.5;
                foreach (var entry in Entries)
                {
                    entry.UpdateInvalidYValues(discreteMiddleLine);
                }
            }

            // Without entries the axis still gets a title, taken from the localized description of
            // the column.
            if (!Entries.Any())
            {
                var rid = ColConversions.GetRIDFromLoggerCol(m_Property);
                var text = Localizator.GetDescriptionFromRID(rid);
                AxisConfig.SetAxisTitle(text);
            }
        }

        /// <summary>
        /// Follows the first entry's UseQuality. When it is off, the base overload is called with
        /// nulls; when it is on, the entry's quality series and the axis are passed, and the axis
        /// is then widened to cover both the quality axis and the data of all entries.
        /// </summary>
        private void SetQuality()
        {
            // Use the first discrete series as qualifier
            var firstDiscreteEntry = Entries.FirstOrDefault();
            if (firstDiscreteEntry == null)
                return;
            IsQualityEnabled = firstDiscreteEntry.UseQuality;

            // Change visibility and axes range of the discrete axis and the unit axis
            if (!firstDiscreteEntry.UseQuality)
            {
                SetQuality(null, null);
            }
            else
            {
                SetQuality(firstDiscreteEntry.Series.Quality, AxisConfig);
                SetQualityAxisMinMax();

                // Lowest minimum and highest maximum over the data series of all entries.
                var min = Entries.Min(e => e.DataSeries.MinimumValues.Min());
                var max = Entries.Max(e => e.DataSeries.MaximumValues.Max());

                var range = max - min;
                // Both ends move outward by the span times AxisGrowBy, so a zero span leaves the
                // bounds unchanged.
                var growBy = range * SurfaceConstants.AxisGrowBy;
                min -= growBy;
                max += growBy;

                // The final range is the union of the padded data range and the quality axis
                // range.
                AxisConfig.SetRange(
                    Math.Min(QualityAxis.MinValue, min), 
                    Math.Max(QualityAxis.MaxValue, max));
            }

            UpdateProperties();
        }

        /// <summary>
        /// Any real change to the diagram ends temporary invisibility.
        /// </summary>
        private void DiagramChanged()
        {
            IsTemporarelyInvisible = false;
            UpdateProperties();
        }

        /// <summary>
        /// Raises notifications for the values that Initialize and SetQuality can change.
        /// </summary>
        private void UpdateProperties()
        {
            OnPropertyChanged(() => Entries);
            OnPropertyChanged(() => IsQualityEnabled);
            OnPropertyChanged(() => IsQualityAvailable);
        }

        /// <summary>
        /// Builds one label per data set, in ActiveAndNonCompareSetsSorted order, and flags the one
        /// that is the active data set; this runs only from the constructor.
        /// </summary>
        private void UpdateLabels()
        {
            var labels = new List<DiagnosticsLabelInfo>();

            foreach (var dataSet in ActiveAndNonCompareSetsSorted)
            {
                var name = ActiveDeviceData.GetDataSetName(dataSet, SelectionNameLength.Short, true);
                var isActiveSelection = (ActiveDataSet == dataSet);
                var diagnosticsLabelViewModel = new DiagnosticsLabelInfo(
                  name, dataSet.DataSet.SelectedRangeStartTime, dataSet.DataSet.SelectedRangeEndTime, isActiveSelection);
                labels.Add(diagnosticsLabelViewModel);
            }

            LabelInfos = labels;
        }
    }
}
