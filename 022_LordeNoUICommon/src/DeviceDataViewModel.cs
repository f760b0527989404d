/*
 * Mirrors one ILogicDeviceData as bindable view state: the current setup, the data sets, the
 * signal snaps, the selection and the overview chart. The constructor builds every collection,
 * wraps the existing setup and data sets, and subscribes to the device data's events last, so
 * handlers never run against half-built state. Each event handler passes its work through Invoke
 * and then updates the collections, the overview and the optional DeviceControlViewModel before
 * raising its own event. Save, SaveSetup and AllowDiscard first run the setup-change handling,
 * which hands back an action; that action runs only after a save dialog is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using GardeVik.Tools.TraceLog;

using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization.UI;
using LordeNo;

namespace LordeNo.UI.Common
{
    using UI = global::LordeNo.Localization.UI.UI;

    /// <summary>
    /// Viewmodel which holds one instance of <see cref="LordeNo.Contracts.Logic.ILogicDeviceData"/>
    /// </summary>
    public partial class DeviceDataViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared trace source for all instances; used here only to log data sets that could not be
        /// created for lack of memory.
        /// </summary>
        private static readonly Source s_Log = new Source("UI.Common.DeviceDataViewModel");

        /// <summary>
        /// The connection that owns this data; UpdateSnapsActivity compares it with
        /// ActiveConnection, and save dialogs and default file names read its connection kind.
        /// </summary>
        private readonly ConnectionViewModel m_Connection;
        /// <summary>
        /// May be null; every use except the out-of-memory path in InsertDataSet is guarded by a
        /// null check.
        /// </summary>
        private readonly DeviceControlViewModel m_ConnectionDeviceControl;
        private SelectableDataSetViewModel m_SelectedDataSet;
        private DataSetViewModel m_ActiveDataSet;
        private DataSetViewModel m_CurrentSetup;
        private string m_FileName;
        /// <summary>
        /// Copied from DeviceData in SetCurrentSetup, and only when a setup is present, so it keeps
        /// its last value when the setup becomes null.
        /// </summary>
        private bool m_IsCurrentSetupX2;
        private bool m_HasAttachedFLXData;

        /// <summary>
        /// Raised at the end of the selection handler, after ActiveDataSet, CompareSets, the snaps
        /// and the overview have been rebuilt.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        /// <summary>
        /// Raised after the new view model is in all three collections and the device control has
        /// been told; not raised when insertion returned null.
        /// </summary>
        public event EventHandler<DataSetChangedEventArgs> DataSetAdded;
        /// <summary>
        /// Raised after the removed view model has been disposed, so subscribers receive an already
        /// disposed instance.
        /// </summary>
        public event EventHandler<DataSetChangedEventArgs> DataSetRemoved;
        /// <summary>
        /// Raised after SignalSnaps has been rebuilt and the overview links refreshed.
        /// </summary>
        public event EventHandler<EventArgs> SignalSnapsChanged;

        /// <summary>
        /// Initializes a new instance of <see cref="LordeNo.UI.Common.DeviceDataViewModel"/>
        /// </summary>
        public DeviceDataViewModel(ConnectionViewModel connection, ILogicDeviceData deviceData, DeviceControlViewModel connectionDeviceControl)
            : base(UI.CommonLordeNo)
        {
            // Both references are stored before any wrapping, because CreateDataSetViewModel and
            // CreateSelectableDataSetViewModel pass them to every new view model.
            m_Connection = connection;
            m_ConnectionDeviceControl = connectionDeviceControl;

            DeviceData = deviceData;
            var selection = DeviceData.Selection;
            // SelectedRange is built from the time range that the selection holds at construction
            // time.
            SelectedRange = new DeviceDataSelectedRange(selection.TimeRange);

            Overview = new DeviceDataOverView();
            SignalSnaps = new ObservableCollection<SignalSnapViewModel>();

            SelectableSetups = new ObservableCollection<SelectableDataSetViewModel>();
            // The setups channel view is bound to SelectableSetups, so it has to exist before
            // SetCurrentSetup calls Synchronize on it.
            SetupsChannels = new DeviceDataSetsCollectionChannelViewModel(SelectableSetups);

            DataSets = new List<DataSetViewModel>();
            SelectableDataSets = new ObservableCollection<SelectableDataSetViewModel>();
            // For an ObservableCollection, WPF's default view is a ListCollectionView, which
            // implements IEditableCollectionView, so the cast holds for these collections.
            SelectableDataSetsView = (IEditableCollectionView)CollectionViewSource.GetDefaultView(SelectableDataSets);
            SetsChannels = new DeviceDataSetsCollectionChannelViewModel(SelectableDataSets);

            SelectableAllSets = new ObservableCollection<SelectableDataSetViewModel>();
            SelectableAllSetsView = (IEditableCollectionView)CollectionViewSource.GetDefaultView(SelectableAllSets);

            CompareSets = new List<DataSetViewModel>();

            // The setup goes in first so that it sits at index 0 of SelectableAllSets;
            // InsertDataSet then offsets each data set by SelectableSetups.Count.
            SetCurrentSetup(deviceData.CurrentSetup);
            foreach (var oneDataSet in deviceData.DataSets)
            {
                // Appending at DataSets.Count keeps the model order, and each position stays
                // within the range that InsertDataSet accepts.
                InsertDataSet(DataSets.Count, oneDataSet);
            }

            ActiveDataSet = null;
            SelectedDataSet = null;
            FileName = null;

            // The command takes the DataSetViewModel to clone as its parameter; errors are
            // reported through the application report manager.
            CreateNewFromSelectionCommand = new RelayCommandWithParameter(OnCreateNewFromSelection,
                OnCanCreateNewFromSelection, Logic.ApplicationReportManager);

            // Subscribing last means that no event can reach a handler before the collections
            // exist.
            DeviceData.CurrentSetupChanged += DeviceData_CurrentSetupChanged;
            DeviceData.SignalSnapsChanged += DeviceData_SignalSnapsChanged;
            DeviceData.DataSetInserted += DeviceData_DataSetInserted;
            DeviceData.DataSetRemoved += DeviceData_DataSetRemoved;
            DeviceData.Selection.SelectionChanged += DeviceData_SelectionChanged;
        }

        /// <summary>
        /// The <see cref="LordeNo.Contracts.Logic.ILogicDeviceData"/> handled by this instance
        /// </summary>
        public ILogicDeviceData DeviceData { get; private set; }
        /// <summary>
        /// The selection based on <see cref="LordeNo.Contracts.Logic.ILogicDeviceData.Selection"/>
        /// </summary>
        public DeviceDataSelectedRange SelectedRange { get; private set; }
        /// <summary>
        /// The chart overview for the dataset selected in <see cref="LordeNo.UI.Common.DeviceDataViewModel.SelectableSetups"/>
        /// and <see cref="LordeNo.UI.Common.DeviceDataViewModel.SelectableDataSets"/>
        /// </summary>
        public DeviceDataOverView Overview { get; private set; }
        /// <summary>
        /// The collection of available signal snaps
        /// </summary>
        public ObservableCollection<SignalSnapViewModel> SignalSnaps { get; private set; }
        /// <summary>
        /// One element with the current setup
        /// </summary>
        public IEnumerable<DataSetViewModel> Setups
        {
            // Yields nothing when there is no current setup, so callers see either zero items or
            // one.
            get { if (m_CurrentSetup != null) yield return m_CurrentSetup; }
        }
        /// <summary>
        /// A command which can be used to create a new dataset from the selection of the dataset given as parameter
        /// </summary>
        public ICommand CreateNewFromSelectionCommand { get; private set; }
        /// <summary>
        /// The source collection of <see cref="LordeNo.UI.Common.SelectableDataSetViewModel"/>s used for <see cref="LordeNo.UI.Common.DeviceDataViewModel.CurrentSetup"/>
        /// </summary>
        public ObservableCollection<SelectableDataSetViewModel> SelectableSetups { get; private set; }
        /// <summary>
        /// The channel collection for <see cref="LordeNo.UI.Common.DeviceDataViewModel.SelectableSetups"/> with the channels of the active dataset
        /// </summary>
        public DeviceDataSetsCollectionChannelViewModel SetupsChannels { get; private set; }

        /// <summary>
        /// The source collection of <see cref="LordeNo.UI.Common.DataSetViewModel"/>s
        /// </summary>
        public List<DataSetViewModel> DataSets { get; private set; }
        /// <summary>
        /// The source collection of <see cref="LordeNo.UI.Common.SelectableDataSetViewModel"/>s used for <see cref="LordeNo.UI.Common.DeviceDataViewModel.DataSets"/>
        /// </summary>
        public ObservableCollection<SelectableDataSetViewModel> SelectableDataSets { get; private set; }
        /// <summary>
        /// The <see cref="System.ComponentModel.ICollectionView"/> of <see cref="LordeNo.UI.Common.DeviceDataViewModel.SelectableDataSets"/>
        /// </summary>
        public IEditableCollectionView SelectableDataSetsView { get; private set; }
        /// <summary>
        /// The channel collection for <see cref="LordeNo.UI.Common.DeviceDataViewModel.SelectableDataSets"/> with the channels of the active dataset
        /// </summary>
        public DeviceDataSetsCollectionChannelViewModel SetsChannels { get; private set; }

        /// <summary>
        /// The source collection of <see cref="LordeNo.UI.Common.SelectableDataSetViewModel"/>s with all available datasets
        /// </summary>
        public ObservableCollection<SelectableDataSetViewModel> SelectableAllSets { get; private set; }
        /// <summary>
        /// The <see cref="System.ComponentModel.ICollectionView"/> of <see cref="LordeNo.UI.Common.DeviceDataViewModel.SelectableAllSets"/>
        /// </summary>
        public IEditableCollectionView SelectableAllSetsView { get; private set; }
        /// <summary>
        /// The datasets selected as compare sets
        /// </summary>
        public List<DataSetViewModel> CompareSets { get; private set; }

        /// <summary>
        /// Flag which indicates whether the active dataset uses a standard parameterset
        /// </summary>
        public bool IsStandardSetup { get; set; }
        /// <summary>
        /// Flag which indicates whether the active dataset contains changes
        /// </summary>
        public bool IsModified
        {
            // Read straight from the model with no change notification, so bindings see a new
            // value only when something else refreshes them.
            get { return DeviceData != null && DeviceData.Changed; }
        }
        /// <summary>
        /// Flag which indicates whether the active dataset is also the current setup
        /// </summary>
        public bool IsCurrentSetupActive
        {
            // Both flags are false when nothing is active; otherwise exactly one of them is true.
            get { return m_ActiveDataSet != null && m_ActiveDataSet.IsSetup; }
        }
        /// <summary>
        /// Flag which indicates whether the active dataset is a dataseries
        /// </summary>
        public bool IsDataSeriesActive
        {
            get { return m_ActiveDataSet != null && !m_ActiveDataSet.IsSetup; }
        }
        /// <summary>
        /// The dataset which has been selected
        /// </summary>
        public SelectableDataSetViewModel SelectedDataSet
        {
            get { return m_SelectedDataSet; }
            // Each setter in this class returns early on an equal value, so PropertyChanged fires
            // only on a real change.
            private set
            {
                if (value == m_SelectedDataSet)
                {
                    return;
                }
                m_SelectedDataSet = value;
                OnPropertyChanged(() => SelectedDataSet);
            }
        }
        /// <summary>
        /// The dataset which is currently active
        /// </summary>
        public DataSetViewModel ActiveDataSet
        {
            get { return m_ActiveDataSet; }
            private set
            {
                if (value == m_ActiveDataSet)
                {
                    return;
                }
                m_ActiveDataSet = value;
                OnPropertyChanged(() => ActiveDataSet);
            }
        }
        /// <summary>
        /// The dataset representing the current setup
        /// </summary>
        public DataSetViewModel CurrentSetup
        {
            get { return m_CurrentSetup; }
            // Unlike the other setters this one is public, but setting it only swaps the
            // reference; SelectableSetups and SelectableAllSets are rebuilt only through
            // SetCurrentSetup.
            set
            {
                if (value == m_CurrentSetup)
                {
                    return;
                }
                m_CurrentSetup = value;
                OnPropertyChanged(() => CurrentSetup);
            }
        }
        /// <summary>
        /// The current compare mode
        /// </summary>
        public ELogicConnectionCompareMode CompareMode
        {
            // Read live from the model's selection; no change notification is raised for it.
            get { return DeviceData.Selection.CompareMode; }
        }
        /// <summary>
        /// Represents the current Filename. Needed to update the window header in treeview mode
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                if (value == m_FileName)
                {
                    return;
                }
                m_FileName = value;
                OnPropertyChanged(() => FileName);
            }
        }
        /// <summary>
        /// Flag which indicates whether the current setup is a Flux M.resolve X2 setup.
        /// </summary>
        public bool IsCurrentSetupX2
        {
            get
            {
                return m_IsCurrentSetupX2;
            }
            private set
            {
                if (value == m_IsCurrentSetupX2)
                {
                    return;
                }
                m_IsCurrentSetupX2 = value;
                OnPropertyChanged(() => IsCurrentSetupX2);
            }
        }
        /// <summary>
        /// Flag which indicates whether this data has an attached *.flx file.
        /// </summary>
        public bool HasAttachedFLXData
        {
            get
            {
                return m_HasAttachedFLXData;
            }
            private set
            {
                if (value == m_HasAttachedFLXData)
                {
                    return;
                }
                m_HasAttachedFLXData = value;
                OnPropertyChanged(() => HasAttachedFLXData);
            }
        }

        private void OnCreateNewFromSelection(object dataSetAsObject)
        {
            // The cast throws when the command parameter is not a DataSetViewModel.
            var dataSet = (DataSetViewModel) dataSetAsObject;
            // The clone is created through the device data, whose DataSetInserted event leads back
            // into InsertDataSet.
            var newDataSet = DeviceData.CloneDataSet(dataSet.DataSet);
            newDataSet.Selection.IsActive = true;
            // The comment is written to the infos of the data set behind SelectedDataSet, which
            // must be non-null here; the can-execute check requires it.
            SelectedDataSet.DataSet.Infos.Comment = UI.DataSetHasBeenClonedInfo;

            // The source set's selected start and end are applied to SelectedRange before
            // RemoveUnselectedPoints runs on the clone.
            SelectedRange.StartTime = dataSet.DataSet.SelectedRangeStartTime;
            SelectedRange.EndTime = dataSet.DataSet.SelectedRangeEndTime;
            newDataSet.RemoveUnselectedPoints();
        }

        private bool OnCanCreateNewFromSelection(object dataSetAsObject)
        {
            // Enabled only on a real connection with device data that is not in a compare mode,
            // with a selected data set that is not live.
            return HasActiveConnection
                && ActiveConnection.IsVirtualConnection == false
                && ActiveConnection.HasDeviceData
                && ActiveConnection.DeviceData.CompareMode == ELogicConnectionCompareMode.None
                && SelectedDataSet != null
                && SelectedDataSet.DataSet.IsLive == false;
        }

        /// <summary>
        /// Order matters: snaps are rebuilt before the overview update, which links the overview to
        /// SignalSnaps.
        /// </summary>
        public void ReadFromConfiguration()
        {
            ReadSnaps();
            SelectedRange.UpdateDateTimeFormat();
            UpdateDataSetsDueToConfigOrLanguageChange();
            UpdateOverviewInternal();
        }

        /// <summary>
        /// Returns the name for the given dataset and cut it to the specified length.
        /// </summary>
        public string GetDataSetName(DataSetViewModel dataSet, SelectionNameLength length = SelectionNameLength.Long, bool insertNewLine = false)
        {
            // Looks the set up in SelectableAllSets, so it finds the current setup and the data
            // sets alike; an unknown set gives an empty string.
            var selectableDataSet = SelectableAllSets.FirstOrDefault(s => s.DataSet == dataSet);
            if (selectableDataSet == null)
            {
                return string.Empty;
            }

            return selectableDataSet.GetName(length, insertNewLine);
        }

        /// <summary>
        /// Reads the currently available snaps from this <see cref="LordeNo.UI.Common.DeviceDataViewModel.DeviceData"/> to the <see cref="LordeNo.UI.Common.DeviceDataViewModel.SignalSnaps"/> collection
        /// </summary>
        public void ReadSnaps()
        {
            // Rebuilds the collection from scratch, so old view models are dropped rather than
            // updated.
            SignalSnaps.Clear();

            SignalSnapViewModel newSnap;
            foreach (var oneSnap in DeviceData.SignalSnaps)
            {
                newSnap = CreateSignalSnapViewModel(oneSnap);
                // CreateSignalSnapViewModel is virtual; a null result from an override leaves that
                // snap out of the collection.
                if (newSnap != null)
                {
                    SignalSnaps.Add(newSnap);
                }
            }
            UpdateSnapsActivity();
        }

        /// <summary>
        /// Snap activity is refreshed on every activation; the overview is redrawn only when the
        /// caller asks for it.
        /// </summary>
        public void Activate(bool updateOverview)
        {
            UpdateSnapsActivity();

            if (updateOverview)
            {
                UpdateOverviewInternal();
            }
        }

        public void UpdateSnapsActivity()
        {
            // Instances belonging to an inactive connection keep the snap flags they had.
            if (m_Connection != ActiveConnection)
            {
                // do not update signal snap activity state when device data doesn't belong to current connection
                return;
            }

            foreach (var snap in SignalSnaps)
            {
                // A snap is marked when the active data set's SignalSnaps holds the very same
                // model instance; with no active data set every snap is cleared.
                snap.BelongsToActiveDataSet = ActiveDataSet != null
                                              && ActiveDataSet.DataSet.SignalSnaps.Any(
                                                  oneElem => oneElem == snap.SignalSnapModel);
            }
        }

        public void UndoSetupChanges()
        {
            // Does nothing when there is no setup or when its logic setup reports no changes.
            if (DeviceData.CurrentSetup == null) return;
            if (DeviceData.CurrentSetup.LogicSetup.IsChanged == false) return;
            DeviceData.CurrentSetup.LogicSetup.Undo();
        }

        public bool AllowDiscard()
        {
            Action actionToBePerformedBeforeSaving;
            // When setup handling is refused, neither the change prompt nor any save happens.
            var setupsHandled = HandleSetupChanges(out actionToBePerformedBeforeSaving);
            if (setupsHandled == false) return false;

            // The prepared action runs only on the save path; when the user picks Discard it never
            // runs.
            var allowDiscard = HandleChanges(actionToBePerformedBeforeSaving);
            if (allowDiscard == false) return false;
            return true;
        }

        public bool Save()
        {
            Action actionToBePerformedBeforeSaving;
            // Same gate as AllowDiscard, but it goes straight to the save dialog without asking.
            var setupsHandled = HandleSetupChanges(out actionToBePerformedBeforeSaving);
            if (setupsHandled == false) return false;

            return SaveToFile(actionToBePerformedBeforeSaving);
        }

        public bool SaveSetup()
        {
            Action actionToBePerformedBeforeSaving;
            var setupsHandled = HandleSetupChanges(out actionToBePerformedBeforeSaving);
            if (setupsHandled == false) return false;

            // Saves the active data set's logic setup, so ActiveDataSet must be non-null by this
            // point.
            return SaveSetupToFile(actionToBePerformedBeforeSaving);
        }

        public void SaveSnaps()
        {
            var saveFile = new FileSaveDialogViewModel
            {
                Title = UI.CommonSaveFile,
                InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles,
                FileName = GetDefaultFileName(),
                Filter = UI.CommonFilesSnapFiles + " (*.snap)|*.snap",
                DefaultExt = ".snap"
            };
            OpenDialog(saveFile);
            // IsClosed false means the dialog was not confirmed, so the method returns without
            // saving and leaves the remembered directory as it was.
            if (saveFile.IsClosed == false) return;

            // The directory is remembered before the write, so it is kept even when saving fails.
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = Path.GetDirectoryName(saveFile.FileName);
            var isSaved = DeviceData.SaveSnaps(saveFile.FileName);
            if (isSaved == false)
            {
                var msg = UI.CommonSaveFileFailed;
                MessageBoxHelper.ShowMessageBox(msg, UI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxStyle.CommonMessageBoxStyle);
            }
        }

        public bool SaveFLXData()
        {
            var saveFile = new FileSaveDialogViewModel
            {
                Title = UI.CommonSaveFile,
                InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles,
                Filter = UI.CommonFilesOldBinaryFiles + " (*.flx)|*.flx",
                DefaultExt = ".flx",
            };
            // The default name is the device data name with its extension replaced; for example
            // "run.FLXxml" becomes "run.flx".
            var fileName = DeviceData.Name;
            saveFile.FileName = Path.ChangeExtension(fileName, ".flx");
            OpenDialog(saveFile);
            if (saveFile.IsClosed == false) return false;

            // Unlike SaveSnaps, a failed write shows no message here; the caller gets false.
            return DeviceData.SaveAttachedFLXData(saveFile.FileName);
        }

        public bool HandleSetupChanges()
        {
            Action actionToBePerformedBeforeSaving;
            // The prepared action runs at once when the handling succeeds, since no save dialog
            // comes in between here.
            var handled = HandleSetupChanges(out actionToBePerformedBeforeSaving);
            if (handled)
            {
                actionToBePerformedBeforeSaving();
            }
            return handled;
        }

        /// <summary>
        /// To be called to update the channels based on changes of the available channels (e.g. measuring mode changed)
        /// </summary>
        public void DataSetChannelsChanged()
        {
            // Both channel collections are resynchronized, because either the setup or a data set
            // may be the active one.
            SetupsChannels.Synchronize();
            SetsChannels.Synchronize();
        }

        /// <summary>
        /// To be called to undo compare unit changes in open datasets
        /// </summary>
        public void UndoCompareUnitChanges()
        {
            // Must run before CompareSets is cleared, as the selection handler does, or the old
            // compare sets keep their unit changes.
            foreach (var compareSet in this.CompareSets)
            {
                compareSet.UndoCompareUnitChanges();
            }
        }

        private bool HandleChanges(Action actionToBePerformedBeforeSaving)
        {
            string msg;
            // Either model changes or unsaved changes in the current setup's logic setup trigger
            // the prompt; with neither, discarding is allowed at once.
            var deviceDataIsChanged = IsModified;
            var activeSetupIsChanged = DeviceData.CurrentSetup != null && DeviceData.CurrentSetup.LogicSetup.IsChanged;
            if (deviceDataIsChanged || activeSetupIsChanged)
            {
                // A connection kind of None means the data came from a file, which selects the
                // file wording instead of the transmitter wording.
                var isFile = m_Connection.Model.ConnectionKind == EConnectionKind.None;
                msg = isFile
                    ? string.Format(UI.CommonSaveChangesFile, DeviceData.Name)
                    : string.Format(UI.CommonSaveChangesTransmitter, DeviceData.Name);

                var msgBoxStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                // The Yes and No buttons are relabelled Save As and Discard, so Yes leads to
                // saving and No to discarding.
                msgBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.YesButtonContentProperty, UI.CommonSaveAs));
                msgBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.NoButtonContentProperty, UI.CommonDiscard));
                // Caps the dialog height at 500, since a long change list would otherwise stretch
                // it.
                msgBoxStyle.Setters.Add(new Setter(FrameworkElement.MaxHeightProperty, 500.0));

                var changes = DeviceData.Changes;
                if (changes.Any())
                {
                    var listTitleInDialog = string.Format(UI.DataSourceViewChangesDescription, DeviceData.Name);
                    var changesList = String.Join(
                        Environment.NewLine,
                        (from a in changes
                         select ("   " + GetLocalizedDeviceDataChangeAction(a, isFile))));

                    // The final text is the list title, a blank line, one change per line indented
                    // three spaces, another blank line, then the save question.
                    msg = listTitleInDialog + Environment.NewLine + Environment.NewLine + changesList + Environment.NewLine + Environment.NewLine + msg;
                }

                var result = MessageBoxHelper.ShowMessageBox(msg, UI.CommonLordeNo, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, msgBoxStyle);

                // Cancel and any unexpected result keep the data; Yes returns whether the save
                // succeeded; No lets the caller discard.
                switch (result)
                {
                    case MessageBoxResult.Cancel:
                        return false;
                    case MessageBoxResult.Yes:
                        return SaveToFile(actionToBePerformedBeforeSaving);
                    case MessageBoxResult.No:
                        return true;
                    default:
                        return false;
                }
            }
            return true;
        }

        private static string GetLocalizedDeviceDataChangeAction(EDeviceDataChangeAction action, bool isFile)
        {
            // Only ReplacedCurrentSetup and AddedDataSets differ between file and device wording;
            // the other cases ignore isFile.
            switch (action)
            {
                case EDeviceDataChangeAction.ChangedCurrentSetup:
                    return UI.ChangedCurrentSetupGeneral;
                case EDeviceDataChangeAction.ReplacedCurrentSetup:
                    return isFile ? UI.ReplacedCurrentSetupFile : UI.ReplacedCurrentSetupDevice;
                case EDeviceDataChangeAction.ReplacedFactorySetup:
                    return UI.ReplacedFactorySetupDevice;
                case EDeviceDataChangeAction.ReplacedSignalSnaps:
                    return UI.ReplacedSignalSnapsDevice;
                case EDeviceDataChangeAction.AddedDataSets:
                    return isFile ? UI.AddedDataSetFile : UI.AddedDataSetDevice;
                case EDeviceDataChangeAction.RemovedDataSet:
                    return UI.RemovedDataSetGeneral;
                case EDeviceDataChangeAction.RemovedDataSetPoints:
                    return UI.RemovedDataSetPointGeneral;
                case EDeviceDataChangeAction.MonitoredDataSet:
                    return UI.MonitoredDataSet;
                default:
                    // A new enum value without a case here makes this throw, and the exception
                    // passes out through HandleChanges.
                    throw new ArgumentOutOfRangeException("action", action, null);
            }
        }

        /// <summary>
        /// Asks for a target file, then runs the prepared action and saves. Returns false when
        /// the dialog was canceled or the file could not be written.
        /// </summary>
        private bool SaveToFile(Action actionToBePerformedBeforeSaving)
        {
            var saveFile = GetFileSaveDialog();
            OpenDialog(saveFile);
            if (saveFile.IsClosed == false)
            {
                // user has canceled save
                return false;
            }

            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = Path.GetDirectoryName(saveFile.FileName);
            // Setup changes are applied only after a file was chosen, so cancelling the dialog
            // leaves them untouched.
            actionToBePerformedBeforeSaving();
            // A failed write shows an error box and returns false, and the caller then treats the
            // data as not saved.
            var isSaved = DeviceData.Save(saveFile.FileName);
            if (isSaved == false)
            {
                var message = UI.CommonSaveFileFailed;
                MessageBoxHelper.ShowMessageBox(message, UI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxStyle.CommonMessageBoxStyle);
            }
            return isSaved;
        }

        private bool SaveSetupToFile(Action actionToBePerformedBeforeSaving)
        {
            var saveFile = GetFileSaveDialog();
            OpenDialog(saveFile);
            if (saveFile.IsClosed == false)
            {
                // user has canceled save
                return false;
            }

            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles = Path.GetDirectoryName(saveFile.FileName);
            actionToBePerformedBeforeSaving();
            // Writes only the active data set's logic setup, not the whole device data.
            var isSaved = m_ActiveDataSet.DataSet.LogicSetup.Save(saveFile.FileName);
            if (isSaved == false)
            {
                var message = UI.CommonSaveFileFailed;
                MessageBoxHelper.ShowMessageBox(message, UI.CommonLordeNo, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxStyle.CommonMessageBoxStyle);
            }
            return true;
        }

        private FileSaveDialogViewModel GetFileSaveDialog()
        {
            var saveFile = new FileSaveDialogViewModel
            {
                Title = UI.CommonSaveFile,
                InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForDataFiles,
                FileName = GetDefaultFileName()
            };

            // The format is chosen from the connection's device data view model, not from this
            // instance's fields: the .fluxus format for ARM device data or an IsCurrentSetupX2
            // setup, the .FLXxml format otherwise.
            if (m_Connection.DeviceData.DeviceData.IsArmDeviceData || m_Connection.DeviceData.IsCurrentSetupX2)
            {
                saveFile.Filter = UI.CommonFilesNewBinaryFiles + " (*.fluxus)|*.fluxus";
                saveFile.DefaultExt = ".fluxus";
            }
            else
            {
                saveFile.Filter = UI.CommonFilesXMLFiles + " (*.FLXxml)|*.FLXxml";
                saveFile.DefaultExt = ".FLXxml";
            }

            return saveFile;
        }

        private string GetDefaultFileName()
        {
            // File data reuses its own name without extension; device data gets the current time
            // as "yyyy_MM_dd_HH_mm_", then a space, then the device name.
            return m_Connection.Model.ConnectionKind == EConnectionKind.None ? Path.GetFileNameWithoutExtension(DeviceData.Name)
                : string.Format("{0:yyyy_MM_dd_HH_mm_} ", DateTime.Now) + DeviceData.Name;
        }

        private void DeviceData_CurrentSetupChanged(object sender, LogicDataSetEventArgs args)
        {
            // As in every model event handler here, the work runs through the base class's Invoke.
            Invoke(() =>
                   {
                       SetCurrentSetup(args.DataSet);
                       if (m_ConnectionDeviceControl != null)
                       {
                           // The device control receives the view model rebuilt just before, not
                           // the raw model data set.
                           m_ConnectionDeviceControl.CurrentSetupChanged(CurrentSetup);
                       }
                   });
        }

        private void DeviceData_SignalSnapsChanged(object sender, EventArgs args)
        {
            Invoke(() =>
                   {
                       ReadSnaps();
                       // Links are refreshed from the rebuilt SignalSnaps and the selection's
                       // snaps, so stale snap view models are not referenced.
                       Overview.UpdateSignalSnapLinks(SignalSnaps, DeviceData.Selection.SignalSnaps);
                       if (SignalSnapsChanged != null)
                       {
                           SignalSnapsChanged(this, EventArgs.Empty);
                       }
                   });
        }

        private void DeviceData_DataSetInserted(object sender, LogicDataSetInsertedEventArgs args)
        {
            Invoke(() =>
                   {
                       var selectionVM = InsertDataSet(args.Position, args.DataSet);
                       // A null result means creation failed for lack of memory or the position
                       // was out of range; nobody is notified in that case.
                       if (selectionVM == null)
                       {
                           return;
                       }
                       if (m_ConnectionDeviceControl != null)
                       {
                           m_ConnectionDeviceControl.DataSetAdded(selectionVM);
                       }
                       if (DataSetAdded != null)
                       {
                           DataSetAdded(this, new DataSetChangedEventArgs(selectionVM));
                       }
                   });
        }

        private void DeviceData_DataSetRemoved(object sender, LogicDataSetEventArgs args)
        {
            Invoke(() =>
                   {
                       // The view model is taken out of all three collections before it is
                       // disposed.
                       var dataSetVM = RemoveDataSet(args.DataSet);
                       DisposeDataSetViewModel(dataSetVM);
                       if (DataSetRemoved != null)
                       {
                           DataSetRemoved(this, new DataSetChangedEventArgs(dataSetVM));
                       }
                   });
        }

        private void DeviceData_SelectionChanged(object sender, EventArgs args)
        {
            Invoke(() =>
                   {
                       var oldActiveDataSet = ActiveDataSet;

                       var dataSet = DeviceData.Selection.DataSet;
                       // Active and selected sets are cleared first, so nothing points at the
                       // previous selection while it is rebuilt.
                       ActiveDataSet = null;
                       SelectedDataSet = null;
                       UndoCompareUnitChanges();
                       CompareSets.Clear();

                       if (dataSet != null)
                       {
                           // The current setup is checked before the data sets, and its selectable
                           // entry comes from SelectableSetups instead of SelectableDataSets.
                           if (CurrentSetup != null && CurrentSetup.DataSet == dataSet)
                           {
                               ActiveDataSet = CurrentSetup;
                               SelectedDataSet = SelectableSetups.FirstOrDefault(s => s.DataSet == CurrentSetup);
                           }
                           else
                           {
                               var selectionVM = GetDataSetViewModel(dataSet);
                               if (selectionVM == null)
                               {
                                   return;
                               }
                               ActiveDataSet = selectionVM;
                               SelectedDataSet = SelectableDataSets.FirstOrDefault(s => s.DataSet == selectionVM);
                           }

                           foreach (var oneCompareSet in DeviceData.Selection.CompareSets)
                           {
                               var compareSet = GetDataSetViewModel(oneCompareSet);
                               // A compare set that has no view model ends the handler at this
                               // point.
                               if (compareSet == null) return;
                               CompareSets.Add(compareSet);
                           }
                       }

                       SelectedRange.SignalRangesChanged();

                       if (m_ConnectionDeviceControl != null)
                       {
                           // The flag tells the device control whether the active data set itself
                           // changed, not merely the range or the compare sets.
                           m_ConnectionDeviceControl.SelectionChanged(oldActiveDataSet != ActiveDataSet);
                       }

                       UpdateSnapsActivity();
                       // Runs after CompareSets has been rebuilt, because the overview label
                       // depends on whether any compare sets exist.
                       UpdateOverviewInternal();

                       if (SelectionChanged != null)
                       {
                           SelectionChanged(this, new SelectionChangedEventArgs(ActiveDataSet, CompareSets, DeviceData.Selection.CompareMode));
                       }
                   });
        }

        private void UpdateOverviewInternal()
        {
            Overview.UpdateOverview(ActiveDataSet);
            Overview.UpdateSignalSnapLinks(SignalSnaps, DeviceData.Selection.SignalSnaps);
            // With compare sets, the chart is labelled with the active set's long name; without
            // them the label is cleared to null.
            Overview.OverviewChart.SelectedCompareSet = CompareSets.Any() ? GetDataSetName(ActiveDataSet, SelectionNameLength.Long) : null;
            UpdateOverview();
        }

        private void SetCurrentSetup(ILogicDataSet currentSetup)
        {
            // When a setup exists, its entry is at index 0 of SelectableAllSets, so removing index
            // 0 takes out the old setup entry and nothing else.
            if (SelectableSetups.Any())
            {
                SelectableAllSets.RemoveAt(0);
            }

            SelectableSetups.Clear();

            if (currentSetup == null)
            {
                CurrentSetup = null;
                return;
            }

            // Passing -1 gives the setup an index of 0, since CreateDataSetViewModel adds one;
            // data sets are numbered from 1.
            CurrentSetup = CreateDataSetViewModel(currentSetup, -1);
            var selectableCurrentSetup = CreateSelectableDataSetViewModel(CurrentSetup);
            SelectableSetups.Add(selectableCurrentSetup);

            SetupsChannels.Synchronize();

            // Putting the setup back at index 0 keeps SelectableAllSets as the setup first,
            // followed by SelectableDataSets in the same order.
            SelectableAllSets.Insert(0, selectableCurrentSetup);

            IsCurrentSetupX2 = DeviceData.IsCurrentSetupX2;
            HasAttachedFLXData = DeviceData.HasAttachedFLXData;
        }

        private DataSetViewModel InsertDataSet(int position, ILogicDataSet dataSet)
        {
            DataSetViewModel dataSetVM = null;

            try
            {
                dataSetVM = CreateDataSetViewModel(dataSet, position);
            }
            catch (OutOfMemoryException ex)
            {
                s_Log.LogWarning("DeviceData_DataSetAdded - Failed to add DataSet due to insufficient memory. Exception: " + ex);
                // An out-of-memory error is logged and reported, and the method returns null so
                // that no collection changes.
                m_ConnectionDeviceControl.AddDataSetFailedDueToOutOfMemory();
                return null;
            }

            // Valid positions run from 0 to Count inclusive; with three sets, 3 appends and 4 is
            // rejected.
            if (position < 0 || position > DataSets.Count || position > SelectableDataSets.Count)
            {
                return null;
            }

            DataSets.Insert(position, dataSetVM);

            var selectable = CreateSelectableDataSetViewModel(dataSetVM);
            SelectableDataSets.Insert(position, selectable);

            SetsChannels.Synchronize();

            // Offset by the setup count; with a setup present, position 2 goes to index 3 of
            // SelectableAllSets.
            SelectableAllSets.Insert(position + SelectableSetups.Count, selectable);

            // Renumbers every set from 1, because an insert in the middle shifts all sets after
            // it.
            UpdateDataSetIndexes();

            return dataSetVM;
        }

        private DataSetViewModel RemoveDataSet(ILogicDataSet dataSet)
        {
            // Matches the stored view model through GetDataSetViewModel; when nothing matches, the
            // result is null and the removals below change nothing.
            var dataSetToBeRemoved = DataSets.FirstOrDefault(oneElem => oneElem == GetDataSetViewModel(dataSet));
            DataSets.Remove(dataSetToBeRemoved);

            var selectableToBeRemoved = SelectableDataSets.FirstOrDefault(oneElem => oneElem.DataSet == dataSetToBeRemoved);
            SelectableDataSets.Remove(selectableToBeRemoved);

            SetsChannels.Synchronize();

            var selectable = SelectableAllSets.FirstOrDefault(oneElem => oneElem.DataSet == dataSetToBeRemoved);
            SelectableAllSets.Remove(selectable);

            // After removing the second of three sets, the remaining two are renumbered 1 and 2.
            UpdateDataSetIndexes();

            return dataSetToBeRemoved;
        }

        protected virtual DataSetViewModel CreateDataSetViewModel(ILogicDataSet dataSet, int index)
        {
            // The index is stored plus one, so data set positions become 1-based numbers.
            return new DataSetViewModel(this, m_ConnectionDeviceControl, dataSet, index + 1);
        }

        protected virtual SelectableDataSetViewModel CreateSelectableDataSetViewModel(DataSetViewModel dataSetVM)
        {
            // Every selectable wrapper is tied to this connection and to the selection of its
            // model data set.
            return new SelectableDataSetViewModel(null, m_Connection, dataSetVM, dataSetVM.DataSet.Selection);
        }

        protected virtual DataSetViewModel GetDataSetViewModel(ILogicDataSet dataSet)
        {
            // The current setup is searched before the data sets, so a model that both hold
            // resolves to the setup.
            return Setups.FirstOrDefault(oneElem => oneElem.DataSet == dataSet)
                ?? DataSets.FirstOrDefault(oneElem => oneElem.DataSet == dataSet);
        }

        protected virtual void UpdateDataSetIndexes()
        {
            for (int i = 0; i < DataSets.Count; i++)
            {
                // Infos.Index is kept equal to the 1-based position in DataSets, matching the
                // numbering CreateDataSetViewModel uses.
                DataSets[i].Infos.Index = i + 1;
            }
        }

        protected virtual void UpdateDataSetsDueToConfigOrLanguageChange()
        {
            foreach (var dataSetVM in DataSets)
            {
                // Data sets are refreshed first and the current setup afterwards; each one
                // rebuilds its own texts and formats.
                dataSetVM.ConfigurationOrLanguageChanged();
            }

            // current setup
            foreach (var dataSetVM in Setups)
            {
                dataSetVM.ConfigurationOrLanguageChanged();
            }
        }

        protected virtual void DisposeDataSetViewModel(DataSetViewModel dataSetVM)
        {
            // Called only after the view model has been taken out of every collection.
            dataSetVM.Dispose();
        }

        protected virtual SignalSnapViewModel CreateSignalSnapViewModel(ILogicSignalSnap signalSnap)
        {
            // Each snap view model is built with the device's long name along with its model.
            return new SignalSnapViewModel(signalSnap, DeviceData.LongName);
        }
    }
}
