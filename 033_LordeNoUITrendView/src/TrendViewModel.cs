/*
 * Runs the trend view tab. It keeps an ordered list of diagrams and mirrors it into
 * DiagramsForDisplay and DiagramsForInspection through the CollectionChanged handler. Remove and
 * move requests raised by a diagram come back to this class and are applied to Diagrams. The
 * handler then updates both mirrors, renumbers the positions and picks which diagram shows the X
 * axis. Settings are read once in LazyInitialize and written through WriteTrendViewConfiguration.
 * That method serves both the live configuration and XML export. Import loads a file into the live
 * configuration.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using System.Collections.Generic;
using LordeNo.Localization;
using LordeNo.UI.Common;
using System.Collections.Specialized;
using LocalizedUI = LordeNo.Localization.UI.UI;


namespace LordeNo.UI.TrendView
{
    public class TrendViewModel : TabViewModelBase
    {
        private bool m_IsInspectionExpanded;
        private bool m_IsConfigurationExpanded;

        #region Construction

        public TrendViewModel()
            : base(TabTypes.TrendView, TabUpdateType.DataSet, () => LocalizedUI.TrendView, true, true, false)
        {
            Diagrams = new ObservableCollection<TrendViewDiagramModel>();
            // The handler is attached before any diagram is added, so the mirror collections and
            // event subscriptions stay aligned with Diagrams from the start.
            Diagrams.CollectionChanged += Diagrams_CollectionChanged;
            DiagramsForDisplay = new ObservableCollection<DiagramConfigMovableViewModel>();
            DiagramsForInspection = new ObservableCollection<DiagramConfigWithEntriesViewModel>();

            AddNewDiagrammConfigurationModelCommand = new RelayCommandWithParameter(OnAddNewDiagramm, OnCanAddNewDiagramm, Logic.ApplicationReportManager);
            ExportCommand = new RelayCommandWithParameter(OnExport, OnCanExport, Logic.ApplicationReportManager);
            ImportCommand = new RelayCommandWithParameter(OnImport, OnCanImport, Logic.ApplicationReportManager);
            ResetHeightsCommand = new RelayCommand(OnResetHeights, Logic.ApplicationReportManager);
        }

        #endregion Construction

        #region Properties

        public ObservableCollection<TrendViewDiagramModel> Diagrams { get; private set; }
        public ObservableCollection<DiagramConfigMovableViewModel> DiagramsForDisplay { get; private set; }
        public ObservableCollection<DiagramConfigWithEntriesViewModel> DiagramsForInspection { get; private set; }

        public bool IsInspectionExpanded
        {
            get { return m_IsInspectionExpanded; }
            set
            {
                // A notification is raised only on a real change, so setting the value loaded from
                // configuration does not cause a redundant update.
                if (value == m_IsInspectionExpanded)
                {
                    return;
                }
                m_IsInspectionExpanded = value;
                OnPropertyChanged(() => IsInspectionExpanded);
            }
        }
        public bool IsConfigurationExpanded
        {
            get { return m_IsConfigurationExpanded; }
            set
            {
                if (value == m_IsConfigurationExpanded)
                {
                    return;
                }
                m_IsConfigurationExpanded = value;
                OnPropertyChanged(() => IsConfigurationExpanded);
            }
        }
        /// <summary>
        /// This is recomputed on every read and is null when no diagram is visible. Code that
        /// changes visibility or the diagram list raises PropertyChanged for it explicitly.
        /// </summary>
        public DiagramConfigWithEntriesViewModel FirstDiagramForInspection => DiagramsForInspection.FirstOrDefault(oneElem => oneElem.IsVisible);

        public ICommand AddNewDiagrammConfigurationModelCommand { get; private set; }
        public ICommand ExportCommand { get; private set; }
        public ICommand ImportCommand { get; private set; }
        public ICommand ResetHeightsCommand { get; private set; }
        #endregion Properties

        #region Commands

        public override void UpdateEnabledState()
        {
            // The tab is enabled for a loaded non-setup data set, or for live device data when the
            // device supports monitoring.
            if (HasActiveNonSetupDataSet)
            {
                IsEnabled = true;
                return;
            }
            if (HasActiveDeviceData && ActiveDeviceControl.IsMonitoringSupported)
            {
                IsEnabled = true;
                return;
            }
            IsEnabled = false;
        }
        public override void WriteConfiguration()
        {
            // Before lazy initialization Diagrams is still empty. Writing at that point would
            // clear the saved diagram list, because WriteTrendViewConfiguration clears it before
            // refilling it.
            if (InitializationState != InitializeState.LazyInitialized)
            {
                return;
            }

            ITrendViewConfig trendViewConfig = CurrentConfig.TrendView;
            WriteTrendViewConfiguration(trendViewConfig);
        }

        protected override void Reset()
        {
            // Diagrams are removed one at a time instead of with Clear. Clear raises a Reset
            // action, which the CollectionChanged handler ignores, so it would leave event
            // subscriptions and both mirror collections stale.
            while (Diagrams.Count > 0)
            {
                Diagrams.Remove(Diagrams.First());
            }
        }

        protected override void LazyInitialize()
        {
            ITrendViewConfig config = CurrentConfig.TrendView;
            IsInspectionExpanded = config.IsInspectionExpanded;
            IsConfigurationExpanded = config.IsConfigurationExpanded;

            foreach (ITrendViewDiagramConfig trendViewDiagrammConfigurationModelXml in config.TrendViewDiagramConfigs)
            {
                // Each diagram starts from the property of its first saved series. The position
                // given here is replaced by SetPosition when Add fires the CollectionChanged
                // handler.
                TrendViewDiagramModel trendViewDiagrammConfigurationModel = new TrendViewDiagramModel(Diagrams.Count, (ELoggerCol)trendViewDiagrammConfigurationModelXml.Series[0].PropertyLoggerColId);
                trendViewDiagrammConfigurationModel.ReadFromConfiguration(trendViewDiagrammConfigurationModelXml);
                Diagrams.Add(trendViewDiagrammConfigurationModel);
            }

            // This runs once after all diagrams are loaded, so the X axis ends on the lowest
            // visible diagram of the final list.
            CheckXAxisVisibility();
        }
        protected override void ConnectionStateChanged(ELogicConnectionState oldState, ELogicConnectionState newState)
        {
            OnPropertyChanged(() => HasActiveNonSetupDataSet);
            OnPropertyChanged(() => FirstDiagramForInspection);
        }

        private void Diagrams_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first item of the change is handled, which fits the single-item
                    // Add, Remove and Move calls this class makes.
                    TrendViewDiagramModel diagramAdded = e.NewItems[0] as TrendViewDiagramModel;
                    diagramAdded.DiagramConfig.DiagramRemoveRequestEvent += Diagram_RequestRemove;
                    diagramAdded.DiagramConfig.DiagramMoveRequestEvent += Diagram_RequestMove;
                    diagramAdded.DiagramConfig.PropertyChanged += Diagram_PropertyChanged;
                    // The diagram is inserted at the same index in both mirrors, so index-based
                    // Move calls later stay consistent with Diagrams.
                    DiagramsForDisplay.Insert(e.NewStartingIndex, diagramAdded.DiagramConfig);
                    DiagramsForInspection.Insert(e.NewStartingIndex, diagramAdded.DiagramConfig);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    TrendViewDiagramModel diagramRemoved = e.OldItems[0] as TrendViewDiagramModel;
                    // The diagram is unsubscribed and detached from all three events before it
                    // leaves the mirrors, so a removed diagram raises nothing back into this
                    // class.
                    diagramRemoved.Unsubscribe();
                    diagramRemoved.DiagramConfig.DiagramRemoveRequestEvent -= Diagram_RequestRemove;
                    diagramRemoved.DiagramConfig.DiagramMoveRequestEvent -= Diagram_RequestMove;
                    diagramRemoved.DiagramConfig.PropertyChanged -= Diagram_PropertyChanged;
                    DiagramConfigMovableViewModel displayInspection = DiagramsForDisplay.FirstOrDefault(oneElem => oneElem == diagramRemoved.DiagramConfig);
                    if (displayInspection != null)
                        DiagramsForDisplay.Remove(displayInspection);
                    DiagramConfigWithEntriesViewModel dataInspection = DiagramsForInspection.FirstOrDefault(oneElem => oneElem == diagramRemoved.DiagramConfig);
                    if (dataInspection != null)
                        DiagramsForInspection.Remove(dataInspection);
                    break;
                case NotifyCollectionChangedAction.Move:
                    DiagramsForDisplay.Move(e.OldStartingIndex, e.NewStartingIndex);
                    DiagramsForInspection.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                // Replace and Reset actions return early, without renumbering or updating the X
                // axis.
                default:
                    return;
            }

            // After any add, remove or move, positions are renumbered from 1 and the X axis and
            // first visible diagram are recomputed, because all of them depend on order.
            SetPosition();
            CheckXAxisVisibility();
            OnPropertyChanged(() => FirstDiagramForInspection);
        }
        private void Diagram_RequestRemove(object sender, EventArgs e)
        {
            DiagramConfigMeasurementViewModel diagramConfig = sender as DiagramConfigMeasurementViewModel;
            // The sender is matched by reference against each diagram's DiagramConfig. Removing
            // from Diagrams then goes through the CollectionChanged cleanup.
            TrendViewDiagramModel diagramModelToRemove = Diagrams.FirstOrDefault(oneElem => oneElem.DiagramConfig == diagramConfig);
            Diagrams.Remove(diagramModelToRemove);
        }
        private void Diagram_RequestMove(object sender, MoveEventArgs e)
        {
            DiagramConfigMeasurementViewModel diagramConfig = sender as DiagramConfigMeasurementViewModel;
            TrendViewDiagramModel diagramModelToMove = Diagrams.FirstOrDefault(oneElem => oneElem.DiagramConfig == diagramConfig);
            int currentIndex = Diagrams.IndexOf(diagramModelToMove);

            // A move is a single step: down raises the index by one, up lowers it by one. The
            // mirrors follow through the Move branch of the handler.
            if (e.MoveDown)
            {
                Diagrams.Move(currentIndex, currentIndex + 1);
            }
            else
            {
                Diagrams.Move(currentIndex, currentIndex - 1);
            }
        }
        private void Diagram_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsVisible changes affect which diagram shows the X axis and which one is first
            // for inspection.
            if (e.PropertyName != "IsVisible")
                return;
            CheckXAxisVisibility();
            OnPropertyChanged(() => FirstDiagramForInspection);
        }
        private void OnAddNewDiagramm(object paramter)
        {
            // OnCanAddNewDiagramm ensures the data set has at least one measurement property, so
            // index 0 exists. The new diagram uses that property.
            ELoggerCol propertyloggerCol = ActiveDataSet.MeasurementPropertiesInDataSet[0];
            TrendViewDiagramModel diagrammConfigurationModel = new TrendViewDiagramModel(Diagrams.Count + 1, propertyloggerCol);
            Diagrams.Add(diagrammConfigurationModel);
        }
        private bool OnCanAddNewDiagramm(object paramter)
        {
            return HasActiveDataSet && ActiveDataSet.MeasurementPropertiesInDataSet.Count > 0;
        }

        private void OnExport(object parameter)
        {
            FileSaveDialogViewModel saveFileDialog = new FileSaveDialogViewModel
            {
                DefaultExt = ".TrendConfig.xml",
                Filter =
                    Localizator.GetText(ECategory.Common, "CommonFilesConfigTrendView") + " (*.TrendConfig.xml)|*.TrendConfig.xml|" +
                    Localizator.GetText(ECategory.Common, "CommonFilesAllFiles") + " (*.*)|*.*",
                Title = Localizator.GetText(ECategory.Common, "TrendViewExportConfiguration"),
                InitialDirectory =  CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles,
                FileName = string.Format("{0:yyyy_MM_dd_HH_mm}", DateTime.Now)
            };
            // The method returns unless the dialog reports IsClosed. Otherwise nothing is saved
            // and the remembered directory is left unchanged.
            OpenDialog(saveFileDialog);
            if (!saveFileDialog.IsClosed)
                return;

            string filePath = saveFileDialog.FileName;
            // The chosen folder is stored so the next import or export dialog opens there.
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = Path.GetDirectoryName(filePath);

            // Export writes into a fresh empty configuration, not the live one, so saving a file
            // does not touch the current tab settings.
            ITrendViewConfig newTrendViewConfig = ConfigManager.CreateEmptyTrendViewConfig();
            WriteTrendViewConfiguration(newTrendViewConfig);
            ConfigManager.SaveTrendViewConfig(filePath, newTrendViewConfig);
        }
        private bool OnCanExport(object paramter)
        {
            return HasActiveDataSet;
        }
        private void OnImport(object parameter)
        {
            FileOpenDialogViewModel loadFileDialog = new FileOpenDialogViewModel
            {
                DefaultExt = ".TrendConfig.xml",
                Filter =
                    Localizator.GetText(ECategory.Common, "CommonFilesConfigTrendView") + " (*.TrendConfig.xml)|*.TrendConfig.xml|" +
                    Localizator.GetText(ECategory.Common, "CommonFilesAllFiles") + " (*.*)|*.*",
                Title = Localizator.GetText(ECategory.Common, "TrendViewImportConfiguration"),
                InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles
            };
            OpenDialog(loadFileDialog);
            if (!loadFileDialog.IsClosed)
                return;

            string filePath = loadFileDialog.FileName;
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = Path.GetDirectoryName(filePath);

            ITrendViewConfig trendViewConfig = CurrentConfig.TrendView;
            // Import loads straight into the live settings. LordeNoConfigurationChanged then
            // rebuilds the tab from them. On failure only a message is shown.
            bool result = ConfigManager.LoadTrendViewConfig(filePath, trendViewConfig);
            if (!result)
            {
                string message = LocalizedUI.CommonConfigImportFailed;
                Style style = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                MessageBoxHelper.ShowMessageBox(message, LocalizedUI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Hand, style, MessageBoxResult.None);
                return;
            }
            LordeNoConfigurationChanged();
        }
        private bool OnCanImport(object paramter)
        {
            return HasActiveDataSet;
        }
        /// <summary>
        /// Each diagram gets an equal share and the default minimum height. With four diagrams,
        /// each RelativeHeight becomes 1.0 / 4 = 0.25.
        /// </summary>
        private void OnResetHeights()
        {
            foreach (TrendViewDiagramModel oneElem in Diagrams)
            {
                oneElem.DiagramConfig.RelativeHeight = 1.0 / Diagrams.Count;
                oneElem.DiagramConfig.MinPixelHeight = ScaledItemsControl.DefaultMinPixelHeight;
            }
        }

        #endregion Commands

        #region Methods
        /// <summary>
        /// Diagrams are scanned from last to first. Every ShowXAxis is cleared, and only the lowest
        /// diagram that is visible and has entries gets it back. With three diagrams, where the
        /// third is hidden and the second is visible with entries, only the second shows the axis.
        /// If none qualify, no diagram shows it.
        /// </summary>
        void CheckXAxisVisibility()
        {
            if (Diagrams.Count == 0)
                return;

            bool wasSomthingVisible = false;
            for (int index = Diagrams.Count - 1; index >= 0; --index)
            {
                Diagrams[index].DiagramConfig.ShowXAxis = false;
                if (wasSomthingVisible)
                    continue;

                DiagramConfigMeasurementViewModel viewModel = Diagrams[index].DiagramConfig;
                if (viewModel.Entries.Count <= 0 || !viewModel.IsVisible)
                    continue;
                Diagrams[index].DiagramConfig.ShowXAxis = true;
                wasSomthingVisible = true;
            }
        }
        private void SetPosition()
        {
            // Positions are 1-based and follow the current order of Diagrams.
            int position = 1;
            foreach (TrendViewDiagramModel oneElem in Diagrams)
            {
                oneElem.DiagramConfig.Position = position++;
            }
        }
        private void WriteTrendViewConfiguration(ITrendViewConfig config)
        {
            // Change notifications are suspended for the whole block and resumed when the using
            // scope disposes the returned object.
            using (ConfigManager.SuspendChangeNotifications(false))
            {
                config.IsInspectionExpanded = IsInspectionExpanded;
                config.IsConfigurationExpanded = IsConfigurationExpanded;
                // The diagram list is cleared and rebuilt in display order, so the saved order
                // matches Diagrams.
                config.ClearTrendViewDiagramConfigs();
                foreach (TrendViewDiagramModel oneElem in Diagrams)
                {
                    ITrendViewDiagramConfig trendViewDiagramConfigInt = config.AddNewTrendViewDiagramConfig();
                    oneElem.WriteToConfiguration(trendViewDiagramConfigInt);
                }
            }
        }
        #endregion
    }
}
