/*
 * Drives a tab of stacked trend diagrams that share one x range and one set of used channels.
 * Diagrams is the master list. Its CollectionChanged handler hooks each diagram's events and
 * mirrors adds, removes and moves into DiagramsForDisplay, then renumbers positions and picks
 * which diagram shows the x axis. A range change reported by any diagram becomes
 * SharedXVisibleRange and is pushed to every diagram. Visibility or property changes recompute
 * which channels are in use and hand that list to the visible diagrams. LazyInitialize builds
 * everything from the saved config, channels before diagrams, and WriteConfiguration writes it
 * back only after that has run.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using LordeNo.UI.Common;
    using LordeNo.Configuration.Contracts;
    using LordeNo.Contracts;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.Logic;
    using Definitions;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Localization.UI;
    using SciChart.Data.Model;

    #endregion // USING DIRECTIVES

    public class DiagnosticsCompareTrendTabViewModel : DiagnosticsTabViewModelBase
    {
        #region MEMBERS

        /// <summary>
        /// Backing field for SharedXVisibleRange. SynchronizeVisibleRanges and OnAddNewDiagram hand
        /// this same instance to the diagrams.
        /// </summary>
        private DoubleRange m_SharedXVisibleRange;
        /// <summary>
        /// Ids of active channels that have a series matching the property of at least one shown
        /// diagram. InitializeChannels fills it from saved config, and UpdateUsedChannels refreshes
        /// it from the live diagrams.
        /// </summary>
        private IEnumerable<String> m_UsedChannels;

        #endregion // MEMBERS

        #region PROPERTIES

        public ICommand AddNewDiagramCommand { get; private set; }
        public ICommand ResetHeightsCommand { get; private set; }

        /// <summary>
        /// Reads and writes straight through to the saved compare-trend config, so there is no
        /// local copy to sync. Notification is raised only when the stored value actually changes.
        /// </summary>
        public Boolean IsInspectionExpanded
        {
            get 
            {
                // In the designer there is no live config, so the panel is reported as expanded.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject())) 
                {
                    return true;
                }

                return Config.IsInspectionExpanded; 
            }
            set
            {
                if (Config.IsInspectionExpanded == value)
                {
                    return;
                }

                Config.IsInspectionExpanded = value;
                OnPropertyChanged(() => IsInspectionExpanded);
            }
        }

        public Boolean IsConfigurationExpanded
        {
            get 
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                return Config.IsConfigurationExpanded; 
            }
            set
            {
                if (Config.IsConfigurationExpanded == value)
                {
                    return;
                }

                Config.IsConfigurationExpanded = value;
                OnPropertyChanged(() => IsConfigurationExpanded);
            }
        }

        public DoubleRange SharedXVisibleRange
        {
            get
            {
                return m_SharedXVisibleRange;
            }
            set
            {
                // Both checks must pass before the early return. It returns only when a range
                // already exists and the new one has the same Min and Max, so an equal range
                // raises no notification.
                if (value != null)
                {
                    if (m_SharedXVisibleRange != null)
                    {
                        if (value.Min == m_SharedXVisibleRange.Min &&
                            value.Max == m_SharedXVisibleRange.Max)
                        {
                            return;
                        }
                    }
                }

                // Stores a fresh DoubleRange built from the bounds, not the caller's instance.
                m_SharedXVisibleRange = new DoubleRange(
                    value.Min, value.Max);
                OnPropertyChanged(() => SharedXVisibleRange);
            }
        }

        /// <summary>
        /// Master list of diagrams. Its order is the stacking order, and it drives Position, x-axis
        /// placement and the order in which diagrams are saved.
        /// </summary>
        public ObservableCollection<DiagramConfigDiagnosticViewModel> Diagrams
        {
            get;
            private set;
        }

        /// <summary>
        /// Kept in the same order as Diagrams by Diagrams_CollectionChanged. It is never edited
        /// directly here.
        /// </summary>
        public ObservableCollection<DiagramConfigMovableViewModel> DiagramsForDisplay
        {
            get;
            private set;
        }

        public DiagnosticChannelSelectionViewModel ChannelSelection
        {
            get;
            private set;
        }

        /// <summary>
        /// Resolved through CurrentConfig on every access, so it always points at whichever config
        /// object is current.
        /// </summary>
        private IDiagnosticsViewCompareTrendConfig Config
        {
            get 
            {
                return CurrentConfig.DiagnosticsView.DiagnosticsViewCompareTrendConfig;
            }
        }

        #endregion // PROPERTIES

        #region INTERFACE

        public DiagnosticsCompareTrendTabViewModel()
            : base(TabTypes.DiagnosticsViewCompareTrend, delegate { return UI.DiagnosticsViewCompareTrend; }, 
                true, true)
        {
            Diagrams = new ObservableCollection<DiagramConfigDiagnosticViewModel>();
            // Hooked before any diagram is added, so every diagram, including those from
            // InitializeDiagrams, gets its handlers and a display entry.
            Diagrams.CollectionChanged += Diagrams_CollectionChanged;

            DiagramsForDisplay = new ObservableCollection<DiagramConfigMovableViewModel>();

            ChannelSelection = new DiagnosticChannelSelectionViewModel();
            ChannelSelection.ChannelChanged += ChannelSelectionChanged;

            // Adding is enabled only while OnCanAddNewDiagram finds at least one measurement
            // column, which OnAddNewDiagram relies on when it reads index 0.
            AddNewDiagramCommand = new RelayCommandWithParameter(OnAddNewDiagram, OnCanAddNewDiagram, Logic.ApplicationReportManager);
            ResetHeightsCommand = new RelayCommand(OnResetHeights, Logic.ApplicationReportManager);
        }

        public override void WriteConfiguration()
        {
            // Before lazy initialization Diagrams is still empty. Writing then would clear the
            // saved diagram list.
            if (InitializationState != InitializeState.LazyInitialized)
            {
                return;
            }

            WriteDiagramConfiguration();
        }

        #endregion // INTERFACE

        #region VIRTUAL

        protected override void Reset()
        {
            // Removing one item at a time raises a Remove event for each, which unhooks handlers
            // and drops the display entry. Clear would raise a Reset event, and the handler
            // ignores that.
            while (Diagrams.Count > 0)
            {
                Diagrams.Remove(Diagrams.First());
            }
        }

        protected override void LazyInitialize()
        {
            // Channels must come first because InitializeDiagrams reads m_UsedChannels.
            InitializeChannels();
            InitializeDiagrams();

            // Spans one unit beyond each end of the compare sets. With 3 non-setup compare sets,
            // for example, the range is -1 to 4.
            SharedXVisibleRange = new DoubleRange(-1, NonSetupCompareSets.Count() + 1);
            SynchronizeVisibleRanges();
        }

        #endregion // VIRTUAL

        #region METHODS

        /// <summary>
        /// Handles only the first item of NewItems and OldItems, since Add, Remove, Move and the
        /// single-item collection methods used here change one element at a time.
        /// </summary>
        private void Diagrams_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {            
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // The diagram's events are wired here rather than at creation, so the
                        // diagram is tracked exactly while it is in Diagrams.
                        DiagramConfigDiagnosticViewModel newConfig = e.NewItems[0] as DiagramConfigDiagnosticViewModel;
                        newConfig.PropertyChanged += Diagram_PropertyChanged;
                        newConfig.DiagramRemoveRequestEvent += Diagram_RequestRemove;
                        newConfig.DiagramMoveRequestEvent += Diagram_RequestMove;
                        newConfig.VisibleRangeChangedEvent += Diagram_VisibleRangeChanged;

                        // Inserting at the same index keeps DiagramsForDisplay aligned with
                        // Diagrams.
                        DiagramsForDisplay.Insert(e.NewStartingIndex, newConfig);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        DiagramConfigDiagnosticViewModel diagramRemoved = e.OldItems[0] as DiagramConfigDiagnosticViewModel;
                        diagramRemoved.PropertyChanged -= Diagram_PropertyChanged;
                        diagramRemoved.DiagramRemoveRequestEvent -= Diagram_RequestRemove;
                        diagramRemoved.DiagramMoveRequestEvent -= Diagram_RequestMove;
                        diagramRemoved.VisibleRangeChangedEvent -= Diagram_VisibleRangeChanged;

                        // Matched by reference, so only the removed instance itself is dropped.
                        DiagramConfigMovableViewModel deleteItem = DiagramsForDisplay.FirstOrDefault(
                            delegate(DiagramConfigMovableViewModel oneElem) { return oneElem == diagramRemoved; } );
                            if (deleteItem != null)
                            {
                                DiagramsForDisplay.Remove(deleteItem);
                            }
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    {
                        DiagramsForDisplay.Move(e.OldStartingIndex, e.NewStartingIndex);
                    }
                    break;
                // Replace and any other action return early, so positions and x-axis placement are
                // not recomputed for them.
                case NotifyCollectionChangedAction.Replace:
                    return;
                default:
                    return;
            }

            // After any add, remove or move, positions are renumbered from 1 and the x axis is
            // moved to the lowest visible diagram.
            SetPosition();
            CheckXAxisVisibility();
        }

        private void Diagram_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Visibility changes both the lowest visible diagram and the set of channels in
                // use. A property change affects only the channels. All other property names are
                // ignored.
                case "IsVisible":
                    {
                        CheckXAxisVisibility();
                        UpdateUsedChannels();
                    }
                    break;
                case "Property":
                    {
                        UpdateUsedChannels();
                    }
                    break;
            }
        }

        private void Diagram_RequestRemove(object sender, EventArgs e)
        {
            DiagramConfigDiagnosticViewModel diagramConfig = sender as 
                DiagramConfigDiagnosticViewModel;

            DiagramConfigDiagnosticViewModel removeItem = Diagrams.FirstOrDefault(
                delegate(DiagramConfigDiagnosticViewModel oneElem) { return oneElem == diagramConfig; }
            );
            // Goes through Diagrams so that the collection handler does the unhooking and the
            // display update.
            Diagrams.Remove(removeItem);
        }

        private void Diagram_RequestMove(object sender, MoveEventArgs e)
        {
            DiagramConfigDiagnosticViewModel diagramConfig = sender as DiagramConfigDiagnosticViewModel;

            DiagramConfigDiagnosticViewModel moveItem = Diagrams.FirstOrDefault(
                delegate(DiagramConfigDiagnosticViewModel oneElem) { return oneElem == diagramConfig; }
            );

            int selectedPos = Diagrams.IndexOf(moveItem);

            // Moving down means a higher index in Diagrams. The collection handler mirrors the
            // move and renumbers positions.
            if (e.MoveDown)
            {
                Diagrams.Move(selectedPos, selectedPos + 1);
            }
            else
            {
                Diagrams.Move(selectedPos, selectedPos - 1);
            }
        }

        private void Diagram_VisibleRangeChanged(object sender, EventArgs e)
        {
            DiagramConfigDiagnosticViewModel diagram = sender as DiagramConfigDiagnosticViewModel;
            DoubleRange newSharedXVisibleRange = diagram.XVisibleRange;
            // An unchanged range returns here, so it is not pushed to every diagram again.
            if (newSharedXVisibleRange.Min == SharedXVisibleRange.Min &&
                newSharedXVisibleRange.Max == SharedXVisibleRange.Max)
            {
                return;
            }

            SharedXVisibleRange = new DoubleRange(
                newSharedXVisibleRange.Min, newSharedXVisibleRange.Max);
            SynchronizeVisibleRanges();
        }

        private void ChannelSelectionChanged(object sender, EventArgs e)
        {
            UpdateUsedChannels();
        }

        private void OnAddNewDiagram(Object paramter)
        {
            // OnCanAddNewDiagram ensures this list is non-empty. The new diagram starts on the
            // first measurement property.
            ELoggerCol firstMeasurementCol = ActiveDataSet.MeasurementPropertiesInDataSet[0];

            DiagramConfigDiagnosticViewModel newDiagram = new DiagramConfigDiagnosticViewModel(
                firstMeasurementCol, m_UsedChannels);
            // The new diagram joins the current shared range instead of its own default.
            newDiagram.XVisibleRange = m_SharedXVisibleRange;

            Diagrams.Add(newDiagram);

            UpdateUsedChannels();
        }

        private Boolean OnCanAddNewDiagram(Object paramter)
        {
            return HasActiveDataSet && ActiveDataSet.MeasurementPropertiesInDataSet.Count > 0;
        }

        private void OnResetHeights()
        {
            foreach (DiagramConfigDiagnosticViewModel diagram in Diagrams)
            {
                // Each diagram gets an equal share. With 4 diagrams, for example, each
                // RelativeHeight is 0.25, and the minimum pixel height returns to the control
                // default.
                diagram.RelativeHeight = 1.0 / Diagrams.Count;
                diagram.MinPixelHeight = ScaledItemsControl.DefaultMinPixelHeight;
            }
        }

        private void InitializeChannels()
        {
            ChannelSelection.Initialize();

            List<String> usedChannels = new List<String>();
            // Only active channels are considered. A channel counts as used when a shown saved
            // diagram has a series on that channel for its column.
            foreach (SelectedChannelViewModel channel in ChannelSelection.Channels.Where(delegate(SelectedChannelViewModel c) { return c.IsActive; }))
            {
                String channelId = channel.ChannelId;
                // The saved config holds the property as a numeric ColId, so the series property
                // is cast to UInt32 for the comparison.
                if (Config.Diagrams.Any(
                    delegate(ICompareTrendDiagramConfig c) {
                        return c.Show && ActiveDataSet.MeasurementSeries.Any(
                        delegate(SeriesOfMeasurementViewModel s) {
                            return s.Channel.ChannelId == channelId &&
                                (UInt32)s.Property.MeasurementProperty == c.ColId; }
                    );
                }))
                {
                    usedChannels.Add(channelId);
                }
            }
            m_UsedChannels = usedChannels;
        }

        private void InitializeDiagrams()
        {
            // This query is deferred. Each enumeration rereads ChannelSelection.Channels and the
            // current m_UsedChannels field, keeping available channels that are not in use.
            IEnumerable<String> freeAvailableChannels =
                    from c in ChannelSelection.Channels
                    where c.IsAvailable && !m_UsedChannels.Contains(c.ChannelId)
                    select c.ChannelId;

            foreach (ICompareTrendDiagramConfig diagramConfig in Config.Diagrams)
            {
                DiagramConfigDiagnosticViewModel diagram = new DiagramConfigDiagnosticViewModel(
                    diagramConfig, m_UsedChannels, freeAvailableChannels);
                Diagrams.Add(diagram);
            }
        }

        private void WriteDiagramConfiguration()
        {
            ICompareTrendDiagramConfig newConfig;
            // Change notifications are suspended while the list is rebuilt and resume when the
            // suspender is disposed at the end of the block.
            using (IChangeNotificationSuspender suspender = ConfigManager.SuspendChangeNotifications(false))
            {
                // The saved list is cleared and rebuilt in Diagrams order, so the stored order
                // follows the on-screen stacking.
                Config.ClearDiagrams();

                foreach (DiagramConfigDiagnosticViewModel diagram in Diagrams)
                {
                    newConfig = Config.AddNewDiagram();
                    newConfig.ColId = (UInt32)diagram.Property;
                    // A diagram that is only temporarily hidden is still saved as shown.
                    newConfig.Show = diagram.IsTemporarelyInvisible || diagram.IsVisible;
                    newConfig.Quality = diagram.IsQualityEnabled;
                    newConfig.DiagramSize = diagram.RelativeHeight;
                    newConfig.MinDiagramSize = diagram.MinPixelHeight;
                }
            }
        }

        private void UpdateUsedChannels()
        {
            List<String> usedChannels = new List<String>();
            // Same rule as InitializeChannels, but it uses the live diagrams and their IsVisible
            // flag instead of the saved Show flag.
            foreach (SelectedChannelViewModel channel in ChannelSelection.Channels.Where(delegate(SelectedChannelViewModel c) { return c.IsActive; }))
            {
                String channelId = channel.ChannelId;
                if (Diagrams.Any(
                    delegate(DiagramConfigDiagnosticViewModel d) { return d.IsVisible &&
                        ActiveDataSet.MeasurementSeries.Any(
                        delegate(SeriesOfMeasurementViewModel s) { return s.Channel.ChannelId == channelId &&
                            s.Property.MeasurementProperty == d.Property; }
                    );
                }))
                {
                    usedChannels.Add(channelId);
                }
            }

            // Treated as unchanged when the counts match and one set difference is empty. For
            // example, {A,B} against {A,C} has equal counts but both differences are non-empty, so
            // the list is replaced.
            Boolean isSameConfig = 
                usedChannels.Count() == m_UsedChannels.Count() &&
                (!usedChannels.Except(m_UsedChannels).Any() ||
                !m_UsedChannels.Except(usedChannels).Any());
            if (isSameConfig)
            {
                return;
            }

            m_UsedChannels = usedChannels;
            // Only visible diagrams receive the new channel list.
            foreach (DiagramConfigDiagnosticViewModel diagram in Diagrams.Where(delegate(DiagramConfigDiagnosticViewModel d) { return d.IsVisible; }))
            {
                diagram.Update(m_UsedChannels);
            }
        }

        private void CheckXAxisVisibility()
        {
            if (Diagrams.Count == 0)
            {
                return;
            }

            // Walks from the bottom of the stack upward. Every diagram is cleared, and only the
            // first visible one found gets the axis. With three diagrams and the last hidden,
            // index 1 shows it. If none are visible, none do.
            Boolean allFound = false;
            for (Int32 i = Diagrams.Count - 1; i >= 0; --i)
            {
                Diagrams[i].ShowXAxis = false;
                if (!allFound)
                {
                    DiagramConfigDiagnosticViewModel diagram = Diagrams[i];
                    if (diagram.IsVisible)
                    {
                        Diagrams[i].ShowXAxis = true;
                        allFound = true;
                    }
                }
            }
        }

        private void SetPosition()
        {
            Int32 pos = 1;
            foreach (DiagramConfigDiagnosticViewModel diagram in Diagrams)
            {
                // Positions are 1-based and follow the order of Diagrams.
                diagram.Position = pos++;
            }
        }

        private void SynchronizeVisibleRanges()
        {
            foreach (DiagramConfigDiagnosticViewModel diagram in Diagrams)
            {
               // Every diagram is given the same shared DoubleRange instance.
               diagram.XVisibleRange = m_SharedXVisibleRange;
            }
        }

        #endregion //METHODS
    }
}
