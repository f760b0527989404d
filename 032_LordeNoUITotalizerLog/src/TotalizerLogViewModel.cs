using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using System.Windows;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using LordeNo.Localization;


namespace LordeNo.UI.TotalizerLog
{
    /// <summary>
    /// The Total log view model
    /// </summary>
    public class TotalizerLogViewModel : TabViewModelBase
    {
        #region Private Fields

        private readonly ChannelSelectionViewModel m_ChannelFilter;

        private DiagramConfigMeasurementViewModel m_DiagramConfig;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the diagram config.
        /// </summary>
        /// <value>
        /// The diagram config.
        /// </value>
        public DiagramConfigMeasurementViewModel DiagramConfig
        {
            get
            {
                // The designer gets a throwaway config so the chart can be previewed without a
                // loaded data set.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return new DiagramConfigMeasurementViewModel(ChartInteractionMode.Static);
                }

                return m_DiagramConfig;
            }

            set
            {
                if (m_DiagramConfig == value)
                {
                    return;
                }

                m_DiagramConfig = value;

                OnPropertyChanged(() => DiagramConfig);
                // The inspection properties are computed from the same field and have no
                // notification of their own, so they are raised with it.
                OnPropertyChanged(() => DiagramsForInspection);
                OnPropertyChanged(() => FirstDiagramForInspection);
            }
        }

        /// <summary>
        /// Gets the diagram list for the inspector.
        /// </summary>
        /// <value>
        /// The diagrams for inspection.
        /// </value>
        public ObservableCollection<DiagramConfigWithEntriesViewModel> DiagramsForInspection
        {
            get
            {
                // A new one-element collection is built on each read; it holds null while no chart
                // exists.
                return new ObservableCollection<DiagramConfigWithEntriesViewModel> { m_DiagramConfig };
            }
        }

        /// <summary>
        /// Gets the first diagram of the diagram list for the inspector.
        /// </summary>
        /// <value>
        /// The first diagram for inspection.
        /// </value>
        public DiagramConfigWithEntriesViewModel FirstDiagramForInspection
        {
            get
            {
                return m_DiagramConfig;
            }
        }

        /// <summary>
        /// Gets or sets the totals list for displaying.
        /// </summary>
        /// <value>
        /// The totals displayed in ethe view.
        /// </value>
        public ObservableCollection<PropertyTotalViewModel> Totals
        {
            get { return m_Totals; }
            private set
            {
                if (value == m_Totals)
                {
                    return;
                }

                m_Totals = value;
                OnPropertyChanged(() => Totals);
            }
        }
        private ObservableCollection<PropertyTotalViewModel> m_Totals;

        /// <summary>
        /// Gets the flow quantity description.
        /// </summary>
        /// <value>
        /// The flow quantity description.
        /// </value>
        public string FlowQuantityDescription
        {
            get
            {
                if (m_DiagramConfig == null || !m_DiagramConfig.HasEntries)
                {
                    return string.Empty;
                }

                return m_DiagramConfig.Entries.First().Series.LongSeriesName;
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TotalizerLogViewModel"/> class.
        /// </summary>
        /// <param name="channelFilter">The channel filter.</param>
        public TotalizerLogViewModel(ChannelSelectionViewModel channelFilter)
            : base(TabTypes.TotalsLog, TabUpdateType.DataSet, () => LordeNo.Localization.UI.UI.TotalizerView, true, true, false)
        {
            m_ChannelFilter = channelFilter;

            // Each change of the channel selection rebuilds both totals and chart.
            m_ChannelFilter.ChannelChanged += (sender, args) => UpdateTotalsAndCharts();

            Totals = new ObservableCollection<PropertyTotalViewModel>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets this instance.
        /// </summary>
        protected override void Reset()
        {
            // The old config is unsubscribed before being dropped so it stops reacting to updates.
            if (DiagramConfig != null)
            {
                DiagramConfig.Unsubscribe();
            }
            DiagramConfig = null;

            Totals.Clear();
        }

        /// <summary>
        /// Provides lazy initialize
        /// </summary>
        protected override void LazyInitialize()
        {
            UpdateTotalsAndCharts();
        }

        /// <summary>
        /// Provides reinitialization
        /// </summary>
        protected override void ReInitialize()
        {
            UpdateTotalsAndCharts();
        }

        /// <summary>
        /// Updates the totals and charts.
        /// </summary>
        private void UpdateTotalsAndCharts()
        {
            // The filter must be set before the totals and chart are built, since both read the
            // filtered channel view. Channels unknown to the selection stay visible.
            ActiveDataSet.ChannelsView.Filter = o =>
                {
                    var channel = (ChannelViewModel)o;
                    var matchingChannel = m_ChannelFilter.Channels.FirstOrDefault(c => c.ChannelId == channel.ChannelId);
                    return matchingChannel == null || matchingChannel.IsActive;
                };

            CreateTotals();

            CreateChart();
        }

        /// <summary>
        /// The selected data range was changed
        /// </summary>
        public override void SelectedRangeChanged()
        {
            if (!IsActive)
            {
                return;
            }

            // Only the totals depend on the selected range; the chart is left as it is, and an
            // inactive tab skips the work.
            CreateTotals();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the chart.
        /// </summary>
        private void CreateChart()
        {
            if (!HasActiveDataSet)
            {
                return;
            }

            ELoggerCol loggerCol = GetLoggerColForChart();

            // Without a channel that has a primary series no chart is created, and the previous
            // config stays in place.
            if (loggerCol == ELoggerCol.NoCol)
            {
                return;
            }

            // The old config is unsubscribed before being replaced so it stops reacting to updates.
            if (m_DiagramConfig != null)
            {
                m_DiagramConfig.Unsubscribe();
            }
            DiagramConfig = new DiagramConfigMeasurementViewModel(ChartInteractionMode.NoXAxisZoom)
                {
                    Position = DiagramViewPosition.North,
                    ShowXAxis = true,
                    Property = loggerCol
                };

            // Hide the channel series in which only these values are contained which should not be displayed
            foreach (var channel in ActiveDataSet.Channels)
            {
                // Entries are matched to channels by reference, and channels filtered out are
                // hidden rather than removed.
                DiagramEntryViewModel entry = DiagramConfig.Entries.FirstOrDefault(oneElem => oneElem.Channel == channel);

                if (entry != null)
                {
                    entry.IsVisible = ActiveDataSet.ChannelsView.Contains(channel);
                }
            }

            OnPropertyChanged(() => FlowQuantityDescription);
        }

        /// <summary>
        /// Gets the logger col for chart.
        /// </summary>
        /// <returns>Returns the logger col for the chart</returns>
        private ELoggerCol GetLoggerColForChart()
        {
            // Virtual channels take precedence; normal channels are used only when no virtual
            // channel has a primary series.
            foreach (ChannelViewModel channel in ActiveDataSet.Channels.Where(oneElem => oneElem.ChannelType == EChannelType.Calculation))
            {
                if (channel.PrimarySeries != null)
                {
                    return channel.PrimarySeries.Property.MeasurementProperty;
                }
            }

            foreach (ChannelViewModel channel in ActiveDataSet.Channels.Where(oneElem => oneElem.ChannelType == EChannelType.Physical))
            {
                if (channel.PrimarySeries != null)
                {
                    return channel.PrimarySeries.Property.MeasurementProperty;
                }
            }

            return ELoggerCol.NoCol;
        }

        /// <summary>
        /// Adds the totals.
        /// </summary>
        /// <param name="dataset">The dataset.</param>
        /// <param name="name">The name.</param>
        private void AddTotals(DataSetViewModel dataset, string name)
        {
            // Only totals of channels that pass the current channel filter are shown.
            Total[] totals = dataset.DataSet.Statistics.Totals.Where(
                total => dataset.ChannelsView.OfType<ChannelViewModel>().Any(channel => channel.ChannelId == total.Channel)).ToArray();

            IEnumerable<IGrouping<ETotalType, Total>> groupedTotals = totals.GroupBy(oneElem => oneElem.TotalDefinition.Type);

            foreach (IGrouping<ETotalType, Total> group in groupedTotals)
            {
                // Each group gets the full filtered list and picks out its own type in Calculate.
                if (group.Any())
                {
                    var viewModel = new PropertyTotalViewModel(group, name);
                    viewModel.Calculate(totals);

                    m_Totals.Add(viewModel);
                }
            }
        }

        /// <summary>
        /// Creates the totals.
        /// </summary>
        private void CreateTotals()
        {
            // The list is cleared first, so totals from a previous range or selection never stay
            // alongside new ones.
            Totals.Clear();

            if (CompareMode == ELogicConnectionCompareMode.None)
            {
                AddTotals(ActiveDataSet, string.Empty);
            }
            else
            {
                // In compare mode each data set gets its own set of totals, told apart by the name
                // in the title.
                foreach (DataSetViewModel dataSetViewModel in ActiveAndNonCompareSetsSorted)
                {

                    AddTotals(dataSetViewModel, ActiveDeviceData.GetDataSetName(dataSetViewModel, SelectionNameLength.Full));
                }
            }
        }

        #endregion
    }
}
