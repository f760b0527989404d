/*
 * Drives the setup tab. It builds a tree of SetupTreeViewItem nodes from the active dataset's
 * ILogicSetup, keeps one node selected with back and forward history, and offers Apply, Undo and a
 * differences table for that node. InitializeAndShowActiveDataset builds the transmitter root, its
 * task nodes and the input, output, library and device-setting groups, together with their
 * overview view models, and then subscribes to setup events. ResetInternal unsubscribes and drops
 * all of it. SetupChanged and changes to the task or point lists go through
 * ResetAndLazyInitialize. That method remembers the selected node's tag and tab, rebuilds the tree
 * and selects the matching node again, falling back to the parent tag and then to the root.
 * Smaller changes only ask the existing view models to update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

using LordeNo.Localization.UI;
using LordeNo.Localization.Setup;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Overrides Reset and LazyInitialize from TabViewModelBase. ResetAndLazyInitialize chains both
    /// paths itself when the loaded setup changes structurally, so the two overrides must stay
    /// usable back to back.
    /// </summary>
    public class SetupViewModel : TabViewModelBase
    {
        /// <summary>
        /// Starts with no selection, empty history and no tree; the tree is first built by
        /// LazyInitialize. m_TreeViewSubTabItemIndex starts at -1, and SelectCurrentTreeViewItem
        /// only restores an inner tab when that value is 0 or more. The standard setups list is
        /// filled once here, so IsLoadStandardSetupsSupported does not change afterwards.
        /// </summary>
        public SetupViewModel()
            : base(TabTypes.SetupView, TabUpdateType.DataSet, () => Localization.UI.UI.SetupView, false, false, false)
        {
            this.m_ResetTreeviewSelection = false;
            this.m_TreeViewItemTag = string.Empty;
            this.m_TreeViewItemParentTag = string.Empty;
            this.m_TreeViewSubTabItemIndex = -1;
            this.IsLoadStandardSetupsOpen = false;
            this.m_StandardSetups = new ObservableCollection<StandardSetupFileViewModel>();
            this.AddStandardSetups();

            this.m_GoBackHistory = new Stack<HistoryItem>();
            this.m_GoForwardHistory = new Stack<HistoryItem>();

            // CanExecute for Back and Forward reads the two history stacks, which is why they are
            // created just before the commands.
            this.NavigationBackCommand = new RelayCommand(this.OnNavigationBackExecuted, () => this.IsNavigationBackAvailable, Logic.ApplicationReportManager);
            this.NavigationForwardCommand = new RelayCommand(this.OnNavigationForwardExecuted, () => this.IsNavigationForwardAvailable, Logic.ApplicationReportManager);

            // Apply and Undo share one condition: a setup is loaded and reports IsChanged.
            // OnSetupChangedChanged raises IsContentChanged whenever the setup's IsChanged flag
            // changes.
            this.ApplyCommand = new RelayCommand(this.OnApplyCommandExecuted, () => this.IsContentChanged, Logic.ApplicationReportManager);
            this.UndoCommand = new RelayCommand(this.OnUndoCommandExecuted, () => this.IsContentChanged, Logic.ApplicationReportManager);
        }
       
        public ICommand NavigationBackCommand { get; private set; }
        public ICommand NavigationForwardCommand { get; private set; }
        public ICommand ApplyCommand { get; private set; }
        public ICommand UndoCommand { get; private set; }

        /// <summary>
        /// After initialization this holds a single transmitter root. ResetInternal sets the
        /// backing field to null without any notification. The next InitializeAndShowActiveDataset
        /// assigns a fresh collection through this setter, which notifies the view.
        /// </summary>
        public ObservableCollection<SetupTreeViewItem> RootItems
        {
            get
            {
                return this.m_RootItems;
            }
            set
            {
                this.m_RootItems = value;
                this.OnPropertyChanged(() => this.RootItems);
            }
        }

        /// <summary>
        /// Anyone can read this, but only this class can write it, and ActivateSetupView is the
        /// route for a selection made in the view. Setting it pushes the old node onto the back
        /// stack. ApplySelectionFromUserAction then empties the forward stack, like a browser.
        /// Setting the same node again still pushes a history entry, because there is no equality
        /// check.
        /// </summary>
        public SetupTreeViewItem SelectedTreeViewItem
        {
            get
            {
                return this.m_SelectedTreeViewItem;
            }
            private set
            {
                // Add the previously selected item to the navigation history
                if (this.m_SelectedTreeViewItem != null)
                {
                    this.m_GoBackHistory.Push(new HistoryItem(this.m_SelectedTreeViewItem));
                }

                // The value must not be null, because ApplySelectionFromUserAction reads
                // value.EditState after storing it.
                this.ApplySelectionFromUserAction(value);
            }
        }

        /// <summary>
        /// False exactly when CommonData.IsReader is true. This class never raises a change
        /// notification for it.
        /// </summary>
        public bool EnableCompareColumn
        {
            get
            {
                return !CommonData.IsReader;
            }
        }

        /// <summary>
        /// The value is kept in CurrentConfig.SetupView, not in a field of this class. In the XAML
        /// designer it reports true without touching CurrentConfig.
        /// </summary>
        public bool IsDifferencesExpanded
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                return CurrentConfig.SetupView.IsDifferencesExpanded;
            }

            set
            {
                // An unchanged value returns early, so no redundant PropertyChanged or table
                // refresh is raised.
                if (CurrentConfig.SetupView.IsDifferencesExpanded == value)
                {
                    return;
                }

                CurrentConfig.SetupView.IsDifferencesExpanded = value;
                this.OnPropertyChanged(() => this.IsDifferencesExpanded);
                // HasDifferences and DifferencesTable both go false or null while the panel is
                // collapsed, so bindings must re-read them whenever this value flips.
                this.TriggerDifferencesTableUpdate();
            }
        }

        /// <summary>
        /// Follows the same pattern as IsDifferencesExpanded. Nothing else in this class depends on
        /// it, so only its own change is raised.
        /// </summary>
        public bool IsSelectSeriesExpanded
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                return CurrentConfig.SetupView.IsSelectSeriesExpanded;
            }

            set
            {
                if (CurrentConfig.SetupView.IsSelectSeriesExpanded == value)
                {
                    return;
                }

                CurrentConfig.SetupView.IsSelectSeriesExpanded = value;
                this.OnPropertyChanged(() => this.IsSelectSeriesExpanded);
            }
        }

        /// <summary>
        /// Registers a node for teardown only. UnsubscribeEvents calls UnsubscribeEvents on every
        /// registered node, and ResetInternal then clears the list. Registering a node does not
        /// place it in the visible tree. Duplicates are kept as given.
        /// </summary>
        public void AddChildTreeViewItem(SetupTreeViewItem item)
        {
            this.m_TreeViewItems.Add(item);
        }

        /// <summary>
        /// This is private, but OnPropertyChanged still announces it whenever the selection or the
        /// history changes. The Back command's CanExecute lambda reads it.
        /// </summary>
        private bool IsNavigationBackAvailable
        {
            get
            {
                return this.m_GoBackHistory != null && this.m_GoBackHistory.Count > 0;
            }
        }

        private bool IsNavigationForwardAvailable
        {
            get
            {
                return this.m_GoBackHistory != null && this.m_GoForwardHistory.Count > 0;
            }
        }

        /// <summary>
        /// False while no setup is loaded, which also disables ApplyCommand and UndoCommand.
        /// </summary>
        public bool IsContentChanged
        {
            get
            {
                return this.m_LogicSetup != null && this.m_LogicSetup.IsChanged;
            }
        }

        /// <summary>
        /// Any() over the list filled in the constructor. If there are no standard example setups,
        /// the load option reports unsupported.
        /// </summary>
        public bool IsLoadStandardSetupsSupported
        {
            get
            {
                return this.m_StandardSetups.Any();
            }
        }

        /// <summary>
        /// Open flag for loading standard setups. SelectedStandardSetup sets it back to false after
        /// a choice; setting an unchanged value raises nothing.
        /// </summary>
        public bool IsLoadStandardSetupsOpen
        {
            get
            {
                return this.m_IsLoadStandardSetupsOpen;
            }
            set
            {
                if (value == this.m_IsLoadStandardSetupsOpen)
                {
                    return;
                }

                this.m_IsLoadStandardSetupsOpen = value;
                this.OnPropertyChanged(() => this.IsLoadStandardSetupsOpen);
            }
        }

        public ObservableCollection<StandardSetupFileViewModel> StandardSetups
        {
            get
            { 
                return this.m_StandardSetups; 
            }
        }

        /// <summary>
        /// The getter always returns null, so a bound selector never shows a current choice, and
        /// picking the same entry twice still reaches the setter.
        /// </summary>
        public StandardSetupFileViewModel SelectedStandardSetup
        {
            get
            {
                return null;
            }
            set
            { 
                // A null assignment does nothing, so clearing the selection cannot open a setup.
                if (value == null)
                {
                    return;
                }
                // Loading is handed to ActiveDeviceControl with the entry's SetupInformation. This
                // class does not rebuild its tree at this point.
                this.ActiveDeviceControl.OpenStandardSetup(value.SetupInformation);

                // The same entries are re-added before the flag closes; the comment inside
                // ResetList explains why.
                this.ResetList();

                this.IsLoadStandardSetupsOpen = false;
                this.OnPropertyChanged(() => this.SelectedStandardSetup);
            }
        }

        /// <summary>
        /// All four conditions must hold: the panel is expanded, a node is selected, the active
        /// connection has at least one compare set, and the selected node reports differences. For
        /// example, with the panel collapsed this is false even when the node has differences, so
        /// the table stays hidden.
        /// </summary>
        public bool HasDifferences
        {
            get
            {
                if (!this.IsDifferencesExpanded)
                {
                    return false;
                }

                if (this.m_SelectedTreeViewItem == null)
                {
                    return false;
                }

                if (!this.HasCompareSet)
                {
                    return false;
                }

                return this.m_SelectedTreeViewItem.HasDifferences;
            }
        }

        /// <summary>
        /// Returns the selected node's own table object, so switching nodes swaps tables. It is
        /// null whenever HasDifferences is false.
        /// </summary>
        public DifferencesTableViewModel DifferencesTable
        {
            get
            {
                if (!this.HasDifferences || this.m_SelectedTreeViewItem == null)
                {
                    return null;
                }

                return this.m_SelectedTreeViewItem.DifferencesTable;
            }
        }

        /// <summary>
        /// Fixed at Auto, with no change notification.
        /// </summary>
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get
            {
                return ScrollBarVisibility.Auto;
            }
        }

        /// <summary>
        /// Enables the tab unconditionally, whatever state the setup or connection is in.
        /// </summary>
        public override void UpdateEnabledState()
        {
            this.IsEnabled = true;
        }

        /// <summary>
        /// Full teardown. The selection is first remembered by tag and tab, so the next
        /// LazyInitialization can find it again in the new tree. Then its edit-state handlers are
        /// removed and the field is cleared, before the history and the tree go. Unlike
        /// ResetAndLazyInitialize, this path clears m_SelectedTreeViewItem.
        /// </summary>
        protected override void Reset()
        {
            if (this.m_SelectedTreeViewItem != null)
            {
                this.RememberTreeViewItemAndTabIndex();
                this.UnsubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
                this.m_SelectedTreeViewItem = null;
                // Raised after clearing, so bindings see HasDifferences false and DifferencesTable
                // null.
                this.TriggerDifferencesTableUpdate();
            }

            // History entries point at nodes that ResetInternal is about to discard, so both
            // stacks are emptied.
            this.m_GoBackHistory.Clear();
            this.m_GoForwardHistory.Clear();

            this.ResetInternal();
        }

        /// <summary>
        /// Starts matching on the active connection's device data selection, then builds the tree
        /// and restores a selection. Nothing here checks that ActiveConnection.Model or
        /// ActiveDataSet are present.
        /// </summary>
        protected override void LazyInitialize()
        {
            ActiveConnection.Model.DeviceData.Selection.StartMatching();
            this.LazyInitialization();
        }

        /// <summary>
        /// True while nothing is loaded, so a missing setup counts as not editable.
        /// </summary>
        internal bool IsSetupReadonly
        {
            get
            {
                return this.m_LogicSetup == null || this.m_LogicSetup.IsReadOnly;
            }
        }

        /// <summary>
        /// Empty string when no setup is loaded. Otherwise it returns the raw serial number value,
        /// which may itself be blank; UpdateRootItemName uses the default caption in that case.
        /// </summary>
        internal string DeviceSerialNumber
        {
            get
            {
                if (this.m_LogicSetup == null)
                {
                    return string.Empty;
                }

                return this.m_LogicSetup.GlobalSettings.DeviceDescription.SerialNumber.Value;
            }
        }

        /// <summary>
        /// Entry point for a selection from the view. It goes through the setter that records
        /// history.
        /// </summary>
        internal void ActivateSetupView(SetupTreeViewItem treeItem)
        {
            this.SelectedTreeViewItem = treeItem;
        }

        /// <summary>
        /// Records a tab switch inside the node that is already selected. Pushing the node with
        /// oldTabItemIndex lets Back return to the same node on its previous tab. Passing any other
        /// node throws DataException. Re-applying the selection clears the forward stack and
        /// rewires the edit-state handlers.
        /// </summary>
        internal void AddHistoryItem(SetupTreeViewItem myTreeViewItem, int oldTabItemIndex)
        {
            if (myTreeViewItem != this.m_SelectedTreeViewItem)
            {
                throw new DataException("not allowed");
            }

            this.m_GoBackHistory.Push(new HistoryItem(myTreeViewItem, oldTabItemIndex));
            this.ApplySelectionFromUserAction(myTreeViewItem);
        }

        /// <summary>
        /// Returns an empty HashSet when no setup is loaded, so callers can enumerate without a
        /// null check.
        /// </summary>
        internal IEnumerable<string> AllChannelsNames
        {
            get
            {
                if (this.m_LogicSetup == null)
                {
                    return new HashSet<string>();
                }
                return this.m_LogicSetup.AllChannelsNames;
            }
        }

        /// <summary>
        /// Uses the same empty fallback as AllChannelsNames.
        /// </summary>
        internal IEnumerable<string> ProcessInputsNames
        {
            get
            {
                if (this.m_LogicSetup == null)
                {
                    return new HashSet<string>();
                }
                return this.m_LogicSetup.ProcessInputsNames;
            }
        }

        /// <summary>
        /// Has no null fallback. It is only valid while a setup is loaded, that is, between
        /// InitializeAndShowActiveDataset and the next ResetInternal.
        /// </summary>
        internal ILogicMeasurementTasks MeasurementTasks
        {
            get
            {
                return this.m_LogicSetup.MeasurementTasks;
            }
        }

        /// <summary>
        /// Mirror of OnNavigationBackExecuted. Example: back stack [A, B] with C current. Back pops
        /// B and pushes C onto the forward stack. Forward then pops C and pushes B back, leaving
        /// [A, B] with C current again. SelectTreeViewItem does not clear the forward stack, unlike
        /// ApplySelectionFromUserAction.
        /// </summary>
        private void OnNavigationForwardExecuted()
        {
            // Covers a direct call on an empty stack, where Pop would throw
            // InvalidOperationException.
            if (this.m_GoForwardHistory.Count < 1)
            {
                return;
            }

            HistoryItem newHistoryItem = this.m_GoForwardHistory.Pop();

            // Add the old selected item to Go back history
            if (this.m_SelectedTreeViewItem != null)
            {
                this.m_GoBackHistory.Push(new HistoryItem(this.m_SelectedTreeViewItem));
            }

            // Both flags are raised here and again inside SelectTreeViewItem, so bindings see the
            // new stack sizes.
            this.OnPropertyChanged(() => this.IsNavigationForwardAvailable);
            this.OnPropertyChanged(() => this.IsNavigationBackAvailable);
            this.SelectTreeViewItem(newHistoryItem);
        }

        /// <summary>
        /// Pops the most recent entry from the back stack and moves the current node onto the
        /// forward stack, so a following Forward returns to it.
        /// </summary>
        private void OnNavigationBackExecuted()
        {
            if (this.m_GoBackHistory.Count < 1)
            {
                return;
            }

            HistoryItem newHistoryItem = this.m_GoBackHistory.Pop();

            // Add the old selected item to Forward history
            if (this.m_SelectedTreeViewItem != null)
            {
                this.m_GoForwardHistory.Push(new HistoryItem(this.m_SelectedTreeViewItem));
            }

            this.OnPropertyChanged(() => this.IsNavigationForwardAvailable);
            this.OnPropertyChanged(() => this.IsNavigationBackAvailable);
            this.SelectTreeViewItem(newHistoryItem);
        }

        /// <summary>
        /// Does nothing without a loaded setup; otherwise it calls ILogicSetup.Apply.
        /// </summary>
        private void OnApplyCommandExecuted()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }
            this.m_LogicSetup.Apply();
        }

        /// <summary>
        /// Does nothing without a loaded setup; otherwise it calls ILogicSetup.Undo.
        /// </summary>
        private void OnUndoCommandExecuted()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }
            this.m_LogicSetup.Undo();
        }

        /// <summary>
        /// Any SetupChanged event triggers a full rebuild through ResetAndLazyInitialize, which
        /// tries to keep the current selection by tag.
        /// </summary>
        private void OnSetupChanged(object sender, EventArgs e)
        {
            this.ResetAndLazyInitialize();
        }

        /// <summary>
        /// Handles the setup's IsChangedChanged. It refreshes every overview view model and the
        /// RootItems binding, then raises IsContentChanged so Apply and Undo follow the new state.
        /// Senders that are not an ILogicSetup are ignored.
        /// </summary>
        private void OnSetupChangedChanged(object sender, EventArgs e)
        {
            var setup = sender as ILogicSetup;
            if (setup == null)
            {
                return;
            }

            this.UpdateTreeView();
            this.OnPropertyChanged(() => this.IsContentChanged);
        }

        /// <summary>
        /// Also attached to the selected node's edit state by SubscribeDifferencesChanged. In
        /// either case it refreshes only when the sender is an ILogicSetup.
        /// </summary>
        private void OnSetupErrorMessagesChanged(object sender, EventArgs e)
        {
            var setup = sender as ILogicSetup;
            if (setup == null)
            {
                return;
            }

            this.UpdateTreeView();
        }

        /// <summary>
        /// A library change rebuilds only the libraries overview and subtree. The other groups stay
        /// as they are; a selected library item is found again in the new subtree. The remembered
        /// tag is refreshed first.
        /// </summary>
        private void OnDefinitionsChanged(object sender, EventArgs args)
        {
            // Must be computed before the rebuild, because AddDefinitionsToTree clears
            // m_DefinitionsItem's children, after which Contains would be false. Only direct
            // children of the libraries node count. If the libraries node itself is selected, it
            // stays in the tree and keeps its selection.
            bool isDefinitionsChildSelected = this.m_SelectedTreeViewItem != null && this.m_DefinitionsItem != null
                && this.m_DefinitionsItem.ChildrenItems.Contains(this.m_SelectedTreeViewItem);
            this.RememberTreeViewItemAndTabIndex();
            this.FillDefinitionsOverView();
            this.AddDefinitionsToTree();
            this.UpdateTreeView();
            if (isDefinitionsChildSelected)
            {
                // The rebuilt tree is searched with the remembered tag and tab. When nothing
                // matches, the selection is left as it was.
                this.FindTreeViewItemByTag(this.m_TreeViewItemTag, this.m_TreeViewTabItemIndex);
            }
        }

        /// <summary>
        /// Stores what LazyInitialization and OnDefinitionsChanged need to find the node again in a
        /// rebuilt tree: its tag, its parent's tag and its tab index. With no selection nothing is
        /// overwritten, so the previously remembered values stay.
        /// </summary>
        private void RememberTreeViewItemAndTabIndex()
        {
            if (this.m_SelectedTreeViewItem == null)
            {
                return;
            }

            this.m_TreeViewItemTag = this.m_SelectedTreeViewItem.ItemTag;
            this.m_TreeViewItemParentTag = this.m_SelectedTreeViewItem.ItemParentTag;
            this.m_TreeViewTabItemIndex = this.m_SelectedTreeViewItem.TabItemIndex;
            IViewModelWithTabControl modelWithTabControl = this.m_SelectedTreeViewItem.ItemViewModel as IViewModelWithTabControl;
            if (modelWithTabControl == null)
            {
                return;
            }

            // The inner tab index is saved only for tags containing the measurement point text.
            // For other nodes m_TreeViewSubTabItemIndex keeps its previous value.
            if (!this.m_TreeViewItemTag.Contains("SetupViewTreeViewMeasurementPoint"))
            {
                return;
            }
   
            IViewModelWithTabControl measPointTabControl = modelWithTabControl.SubTabControlAccess;
            if (measPointTabControl == null)
            {
                return;
            }

            // SelectCurrentTreeViewItem later hands this back to the point's inner tab control.
            this.m_TreeViewSubTabItemIndex = measPointTabControl.TabItemIndex;
        }

        /// <summary>
        /// Receives DifferencesChanged and IsChangedChanged from the selected node's edit state.
        /// Both only require the differences bindings to be re-read.
        /// </summary>
        private void OnSelectedItemDifferencesChanged(object sender, EventArgs e)
        {
            var editState = sender as IEditState;
            if (editState == null)
            {
                return;
            }

            this.TriggerDifferencesTableUpdate();
        }

        /// <summary>
        /// False without an active connection or without device data; otherwise true when the
        /// device data holds at least one compare set. InitializeAndShowActiveDataset raises it,
        /// since nothing else in this class watches the compare sets.
        /// </summary>
        public bool HasCompareSet
        {
            get
            {
                if (CommonData.ActiveConnection == null || !CommonData.ActiveConnection.HasDeviceData)
                {
                    return false;
                }

                return CommonData.ActiveConnection.DeviceData.CompareSets.Any();
            }
        }

        /// <summary>
        /// Unsubscribing must come first. UnsubscribeEvents returns early once m_LogicSetup is
        /// null, and it reads the node fields to reach their view models. Only after that are the
        /// setup, the overview view models, the node fields and the registered nodes dropped.
        /// m_SelectedTreeViewItem and the remembered tags are left untouched;
        /// ResetAndLazyInitialize relies on this to remember the old selection after this call.
        /// </summary>
        private void ResetInternal()
        {
            this.UnsubscribeEvents();

            if (this.m_MeasurementTasksItems != null)
            {
                // The list is emptied as well as released. TransmitterViewModel was handed a
                // deferred Select over this same list, and that query now enumerates nothing.
                this.m_MeasurementTasksItems.Clear();
                this.m_MeasurementTasksItems = null;
            }

            this.m_LogicSetup = null;

            this.m_TransmitterViewModel = null;
            this.m_ProcessInputsViewModel = null;
            this.m_ProcessOutputsViewModel = null;
            this.m_DefinitionsViewModel = null;
            this.m_DeviceSettingsViewModel = null;

            this.m_BinaryInputsItem = null;
            this.m_CurrentInputsItem = null;
            this.m_TemperatureInputsItem = null;
            this.m_VoltageInputsItem = null;
            this.m_BinaryOutputsItem = null;
            this.m_CurrentOutputsItem = null;
            this.m_FrequencyOutputsItem = null;
            this.m_VoltageOutputsItem = null;
            this.m_OtherMaterialsItem = null;
            this.m_OtherMediaItem = null;
            this.m_OtherTransducersItem = null;
            this.m_MeasuringSettingsItem = null;
            this.m_LoggerSettingsItem = null;
            this.m_InterfaceSettingsItem = null;
            this.m_DisplaySettingsItem = null;

            this.m_ProcessInputsItem = null;
            this.m_ProcessOutputsItem = null;
            this.m_DefinitionsItem = null;
            this.m_DeviceSettingsItem = null;
            this.m_TransmitterItem = null;
            // Set without notification. The next InitializeAndShowActiveDataset assigns a new
            // collection through RootItems.
            this.m_RootItems = null;
            this.m_TreeViewItems.Clear();
        }

        /// <summary>
        /// Builds the whole tree for ActiveDataSet's setup. Task nodes go under the root before the
        /// four group nodes, so the root's children are the tasks in setup order, then inputs,
        /// outputs, libraries and device settings. ReadDataFromSetup fills the overviews and
        /// sub-nodes. Events are subscribed only once the tree is complete.
        /// </summary>
        private void InitializeAndShowActiveDataset()
        {
            this.m_LogicSetup = this.ActiveDataSet.DataSet.LogicSetup;

            // Assigned through the property so the view learns of the new, still empty collection;
            // later Adds reach the view through the ObservableCollection.
            this.RootItems = new ObservableCollection<SetupTreeViewItem>();

            // transmitter
            this.m_TransmitterItem = new SetupTreeViewItem(this, this.m_LogicSetup, Localization.UI.UI.CommonTransmitter,
                Setup.DeviceTreeNodeToolTip, "CommonTransmitter", string.Empty);
            // The root must be at index 0, because UpdateRootItemName writes the caption to
            // m_RootItems[0]. It wraps the setup itself and has an empty parent tag.
            this.m_RootItems.Add(this.m_TransmitterItem);

            this.m_MeasurementTasksItems = new List<SetupTreeViewItem>();
            // All four group nodes use CommonTransmitter, the root's own tag, as their parent tag.
            // A remembered group that no longer matches by its own tag can therefore fall back to
            // the root in LazyInitialization.
            this.m_ProcessInputsItem = new SetupTreeViewItem(this, this.m_LogicSetup.ProcessInputs, Localization.UI.UI.SetupViewTreeViewProcessInputs,
                Setup.ProcessInputsTreeNodeToolTip, "SetupViewTreeViewProcessInputs", "CommonTransmitter", "SetupInputsOutputs");
            this.m_ProcessOutputsItem = new SetupTreeViewItem(this, this.m_LogicSetup.ProcessOutputs, Localization.UI.UI.SetupViewTreeViewProcessOutputs,
                    Setup.ProcessOutputsTreeNodeToolTip, "SetupViewTreeViewProcessOutputs", "CommonTransmitter", "SetupInputsOutputs");
            this.m_DefinitionsItem = new SetupTreeViewItem(this, this.m_LogicSetup.LogicDefinitions, Localization.UI.UI.SetupViewTreeViewDefinitions,
                    Setup.LibrariesTreeNodeToolTip, "SetupViewTreeViewDefinitions", "CommonTransmitter", "SetupLibraries");
            this.m_DeviceSettingsItem = new SetupTreeViewItem(this, this.m_LogicSetup.GlobalSettings, Localization.UI.UI.SetupViewTreeViewDeviceSettings,
                    Setup.DeviceSettingsTreeNodeToolTip, "SetupViewTreeViewDeviceSettings", "CommonTransmitter", "SetupDeviceSettings");

            // measurement tasks
            foreach (ILogicMeasurementTask logicMeasurementTask in this.m_LogicSetup.MeasurementTasks.MeasurementTasks)
            {
                // Each task gets its own MeasurementTaskViewModel stored on its node. UpdateAll
                // and UnsubscribeViewModelEvents cast node view models back to this type.
                var measurementTaskViewModel = new MeasurementTaskViewModel(this.m_LogicSetup, logicMeasurementTask);
                // Example: a task view model with Index 2 gives the tag
                // "SetupViewTreeViewMeasurementTask 2". This tag later becomes the parent tag of
                // that task's point and channel nodes.
                var tag = string.Format("{0} {1}", "SetupViewTreeViewMeasurementTask", measurementTaskViewModel.Index);
                var measurementTaskItem = new SetupTreeViewItem(this, logicMeasurementTask, measurementTaskViewModel.Name,
                    Setup.MeasurementTaskTreeNodeToolTip, tag, "CommonTransmitter", "SetupMeasurementTasks")
                {
                    ItemViewModel = measurementTaskViewModel
                };
                // Kept in m_MeasurementTasksItems as well as under the root, so later passes can
                // reach the task nodes without walking the tree.
                this.m_MeasurementTasksItems.Add(measurementTaskItem);

                this.m_TransmitterItem.ChildrenItems.Add(measurementTaskItem);
            }


            this.m_TransmitterItem.ChildrenItems.Add(this.m_ProcessInputsItem);
            this.m_TransmitterItem.ChildrenItems.Add(this.m_ProcessOutputsItem);
            this.m_TransmitterItem.ChildrenItems.Add(this.m_DefinitionsItem);
            this.m_TransmitterItem.ChildrenItems.Add(this.m_DeviceSettingsItem);

            // Both calls need the root and the group nodes created above.
            this.UpdateRootItemName();
            this.ReadDataFromSetup();

            // Subscribing after ReadDataFromSetup keeps handlers from running against a half-built
            // tree.
            this.SubscribeEvents();

            this.OnPropertyChanged(() => this.HasCompareSet);
            this.OnPropertyChanged(() => this.IsContentChanged);
        }

        /// <summary>
        /// Uses the device serial number as the root caption, or the localized transmitter caption
        /// when the serial is null, empty or whitespace. For example, a serial of "  " keeps the
        /// default caption. It is called only from InitializeAndShowActiveDataset.
        /// </summary>
        private void UpdateRootItemName()
        {
            var rootName = Localization.UI.UI.CommonTransmitter;
            if (!string.IsNullOrWhiteSpace(this.m_LogicSetup.GlobalSettings.DeviceDescription.SerialNumber.Value))
            {
                rootName = this.m_LogicSetup.GlobalSettings.DeviceDescription.SerialNumber.Value;
            }
            this.m_RootItems[0].ItemName = rootName;
        }

        /// <summary>
        /// Wires setup-wide events. SetupChanged and changes to the task or point lists rebuild the
        /// whole tree. IsChanged and error changes only refresh view models. Changes to the
        /// other-materials or other-transducers lists rebuild the libraries subtree. Handlers
        /// attach only to tasks present now; tasks added later are covered because a task list
        /// change rebuilds and subscribes again.
        /// </summary>
        private void SubscribeEvents()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }

            this.m_LogicSetup.SetupChanged += this.OnSetupChanged;
            this.m_LogicSetup.IsChangedChanged += this.OnSetupChangedChanged;
            this.m_LogicSetup.ErrorMessagesChanged += this.OnSetupErrorMessagesChanged;
            this.m_LogicSetup.LogicDefinitions.Materials.OtherMaterialsChanged += this.OnDefinitionsChanged;
            this.m_LogicSetup.LogicDefinitions.Transducers.OtherTransducersChanged += this.OnDefinitionsChanged;
            this.m_LogicSetup.MeasurementTasks.MeasurementTasksChanged += this.OnMeasurementTasksChanged;
            foreach (ILogicMeasurementTask measurementTasks in this.m_LogicSetup.MeasurementTasks.MeasurementTasks)
            {
                measurementTasks.MeasurementPointsChanged += this.OnMeasurementPointsChanged;
            }
            // Hooks the per-point handlers; this needs m_LogicSetup, which has already been
            // checked for null in this method.
            this.SubscribeMeasurementPointEvents();
        }

        /// <summary>
        /// Mirror of SubscribeEvents, plus the registered nodes and the node view models. It must
        /// run while m_LogicSetup still refers to the setup that was subscribed; ResetInternal
        /// ensures this by calling it first.
        /// </summary>
        private void UnsubscribeEvents()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }

            this.m_LogicSetup.SetupChanged -= this.OnSetupChanged;
            this.m_LogicSetup.IsChangedChanged -= this.OnSetupChangedChanged;
            this.m_LogicSetup.ErrorMessagesChanged -= this.OnSetupErrorMessagesChanged;
            this.m_LogicSetup.LogicDefinitions.Materials.OtherMaterialsChanged -= this.OnDefinitionsChanged;
            this.m_LogicSetup.LogicDefinitions.Transducers.OtherTransducersChanged -= this.OnDefinitionsChanged;
            this.m_LogicSetup.MeasurementTasks.MeasurementTasksChanged -= this.OnMeasurementTasksChanged;
            foreach (ILogicMeasurementTask measurementTasks in this.m_LogicSetup.MeasurementTasks.MeasurementTasks)
            {
                measurementTasks.MeasurementPointsChanged -= this.OnMeasurementPointsChanged;
            }
            // Registered nodes only release their events here; ResetInternal clears
            // m_TreeViewItems afterwards.
            foreach (SetupTreeViewItem item in this.m_TreeViewItems)
            {
                item.UnsubscribeEvents();
            }
            this.UnsubscribeMeasurementPointEvents();
            this.UnsubscribeViewModelEvents();
        }

        /// <summary>
        /// Asks every overview view model and node view model to release its own handlers. Node
        /// view models are reached through the node fields with an as-cast, so a missing node or a
        /// view model of another type is skipped. Task view models are handled last, and that part
        /// is skipped when there is no task list.
        /// </summary>
        private void UnsubscribeViewModelEvents()
        {
            if (this.m_TransmitterViewModel != null)
            {
                this.m_TransmitterViewModel.Unsubscribe();
            }
            if (this.m_ProcessInputsViewModel != null)
            {
                this.m_ProcessInputsViewModel.UnsubscribeEvents();
            }
            if (this.m_ProcessOutputsViewModel != null)
            {
                this.m_ProcessOutputsViewModel.UnsubscribeEvents();
            }

            if (this.m_DeviceSettingsViewModel != null)
            {
                this.m_DeviceSettingsViewModel.UnsubscribeEvents();
            }

            if (this.m_BinaryInputsItem != null)
            {
                var binaryInputsViewModel = this.m_BinaryInputsItem.ItemViewModel as BinaryInputsViewModel;
                if (binaryInputsViewModel != null)
                {
                    binaryInputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_CurrentInputsItem != null)
            {
                var voltageInputsViewModel = this.m_CurrentInputsItem.ItemViewModel as VoltageInputsViewModel;
                if (voltageInputsViewModel != null)
                {
                    voltageInputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_TemperatureInputsItem != null)
            {
                var temperatureInputsViewModel = this.m_TemperatureInputsItem.ItemViewModel as TemperatureInputsViewModel;
                if (temperatureInputsViewModel != null)
                {
                    temperatureInputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_VoltageInputsItem != null)
            {
                var voltageInputsViewModel = this.m_VoltageInputsItem.ItemViewModel as VoltageInputsViewModel;
                if (voltageInputsViewModel != null)
                {
                    voltageInputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_BinaryOutputsItem != null)
            {
                var binaryOutputsViewModel = this.m_BinaryOutputsItem.ItemViewModel as BinaryOutputsViewModel;
                if (binaryOutputsViewModel != null)
                {
                    binaryOutputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_CurrentOutputsItem != null)
            {
                var currentOutputsViewModel = this.m_CurrentOutputsItem.ItemViewModel as CurrentOutputsViewModel;
                if (currentOutputsViewModel != null)
                {
                    currentOutputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_FrequencyOutputsItem != null)
            {
                var frequencyOutputsViewModel = this.m_FrequencyOutputsItem.ItemViewModel as FrequencyOutputsViewModel;
                if (frequencyOutputsViewModel != null)
                {
                    frequencyOutputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_VoltageOutputsItem != null)
            {
                var voltageOutputsViewModel = this.m_VoltageOutputsItem.ItemViewModel as VoltageOutputsViewModel;
                if (voltageOutputsViewModel != null)
                {
                    voltageOutputsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_OtherMaterialsItem != null)
            {
                var otherMaterialsViewModel = this.m_OtherMaterialsItem.ItemViewModel as OtherMaterialsViewModel;
                if (otherMaterialsViewModel != null)
                {
                    otherMaterialsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_OtherMediaItem != null)
            {
                var otherFluidsViewModel = this.m_OtherMediaItem.ItemViewModel as OtherFluidsViewModel;
                if (otherFluidsViewModel != null)
                {
                    otherFluidsViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_OtherTransducersItem != null)
            {
                var otherTransducersViewModel = this.m_OtherTransducersItem.ItemViewModel as OtherTransducersViewModel;
                if (otherTransducersViewModel != null)
                {
                    otherTransducersViewModel.UnsubscribeEvents();
                }
            }

            if (this.m_MeasuringSettingsItem != null)
            {
                var measuringTabViewModel = this.m_MeasuringSettingsItem.ItemViewModel as MeasuringTabViewModel;
                if (measuringTabViewModel != null)
                {
                    measuringTabViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_LoggerSettingsItem != null)
            {
                var loggerTabViewModel = this.m_LoggerSettingsItem.ItemViewModel as LoggerTabViewModel;
                if (loggerTabViewModel != null)
                {
                    loggerTabViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_InterfaceSettingsItem != null)
            {
                var interfaceSettingsTabViewModel = this.m_InterfaceSettingsItem.ItemViewModel as InterfaceSettingsTabViewModel;
                if (interfaceSettingsTabViewModel != null)
                {
                    interfaceSettingsTabViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_DisplaySettingsItem != null)
            {
                var deviceDisplayTabViewModel = this.m_DisplaySettingsItem.ItemViewModel as DeviceDisplayTabViewModel;
                if (deviceDisplayTabViewModel != null)
                {
                    deviceDisplayTabViewModel.UnsubscribeEvents();
                }
            }
            if (this.m_TotalizerSettingsItem != null)
            {
                var totalizerTabViewModel = this.m_TotalizerSettingsItem.ItemViewModel as TotalizerTabViewModel;
                if (totalizerTabViewModel != null)
                {
                    totalizerTabViewModel.UnsubscribeEvents();
                }
            }

            // m_MeasurementTasksItems is null before the first initialization.
            if (this.m_MeasurementTasksItems == null)
            {
                return;
            }
            foreach (SetupTreeViewItem item in this.m_MeasurementTasksItems)
            {
                var taskViewModel = item.ItemViewModel as MeasurementTaskViewModel;
                if (taskViewModel != null)
                {
                    taskViewModel.UnsubscribeEvents();
                }
            }
        }

        /// <summary>
        /// Walks every task's points. Each input linkage's enable flag and measured-by value
        /// trigger OnLinkagesChanged, and each point's fluid selection triggers
        /// OnOtherFluidsChanged. For ultrasonic points, the pipe coat materials and transducer
        /// selections are hooked too. These handlers refresh view models without rebuilding the
        /// tree.
        /// </summary>
        private void SubscribeMeasurementPointEvents()
        {
            foreach (ILogicMeasurementTask measurementTasks in this.m_LogicSetup.MeasurementTasks.MeasurementTasks)
            {
                foreach (ILogicMeasurementPoint measurementPoint in measurementTasks.MeasurementPoints)
                {
                    foreach (ILogicInputLinkage inputLinkage in measurementPoint.InputLinkages.InputLinkages)
                    {
                        inputLinkage.IsEnabled.ValueChanged += this.OnLinkagesChanged;
                        inputLinkage.MeasuredByInput.ValueChanged += this.OnLinkagesChanged;
                    }

                    measurementPoint.MeasurementAndFluid.SelectedFluid.OtherFluidSelectedChanged += this.OnOtherFluidsChanged;
                    measurementPoint.MeasurementAndFluid.SelectedFluid.UserFluidSelectedChanged += this.OnOtherFluidsChanged;
                }
                foreach (ILogicUltraSonicMeasurementPoint ultraSonicMeasurementPoint in measurementTasks.UltraSonicMeasurementPoints)
                {
                    foreach (ILogicCoat coat in ultraSonicMeasurementPoint.PipeAndTransducers.Pipe.Coats)
                    {
                        coat.Material.SelectedMaterialChanged += this.OnSelectedMaterialChanged;
                    }
                    foreach (ILogicTransducer transducer in ultraSonicMeasurementPoint.PipeAndTransducers.Transducers)
                    {
                        transducer.SelectedTransducerChanged += this.OnSelectedTransducerChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the same handlers by walking the same structure. The order of removal within a
        /// point has no effect.
        /// </summary>
        private void UnsubscribeMeasurementPointEvents()
        {
            foreach (ILogicMeasurementTask measurementTasks in this.m_LogicSetup.MeasurementTasks.MeasurementTasks)
            {
                foreach (ILogicMeasurementPoint measurementPoint in measurementTasks.MeasurementPoints)
                {
                    foreach (ILogicInputLinkage inputLinkage in measurementPoint.InputLinkages.InputLinkages)
                    {
                        inputLinkage.IsEnabled.ValueChanged -= this.OnLinkagesChanged;
                        inputLinkage.MeasuredByInput.ValueChanged -= this.OnLinkagesChanged;
                    }

                    measurementPoint.MeasurementAndFluid.SelectedFluid.OtherFluidSelectedChanged -= this.OnOtherFluidsChanged;
                    measurementPoint.MeasurementAndFluid.SelectedFluid.UserFluidSelectedChanged -= this.OnOtherFluidsChanged;
                }
                foreach (ILogicUltraSonicMeasurementPoint ultraSonicMeasurementPoint in measurementTasks.UltraSonicMeasurementPoints)
                {
                    foreach (ILogicTransducer transducer in ultraSonicMeasurementPoint.PipeAndTransducers.Transducers)
                    {
                        transducer.SelectedTransducerChanged -= this.OnSelectedTransducerChanged;
                    }
                    foreach (ILogicCoat coat in ultraSonicMeasurementPoint.PipeAndTransducers.Pipe.Coats)
                    {
                        coat.Material.SelectedMaterialChanged -= this.OnSelectedMaterialChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Overview view models are created before the sub-nodes. FillTransmitterOverview is passed
        /// the task view models already stored on m_MeasurementTasksItems.
        /// AddMeasurementTasksToTree fills the task nodes created earlier, and the other Add
        /// methods fill the group nodes.
        /// </summary>
        private void ReadDataFromSetup()
        {
            this.FillProcessInputsOverView();
            this.FillProcessOutputsOverView();
            this.FillDefinitionsOverView();
            this.FillDeviceSettingsOverView();

            this.AddMeasurementTasksToTree();
            this.AddProcessInputsToTree();
            this.AddProcessOutputsToTree();
            this.AddDefinitionsToTree();
            this.AddDeviceSettingsToTree();

            this.FillTransmitterOverview();
        }

        private void FillTransmitterOverview()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }

            // OfType drops any task node whose view model is of another type. The query is
            // deferred over m_MeasurementTasksItems.
            this.m_TransmitterViewModel = new TransmitterViewModel(this, this.m_LogicSetup, this.m_MeasurementTasksItems.Select(mti=>mti.ItemViewModel).OfType<MeasurementTaskViewModel>());
            this.m_TransmitterItem.ItemViewModel = this.m_TransmitterViewModel;
        }

        /// <summary>
        /// Each FillXOverView method replaces its group's overview view model and puts it on the
        /// group node. Without a setup, the old one stays.
        /// </summary>
        private void FillProcessInputsOverView()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }

            this.m_ProcessInputsViewModel = new ProcessInputsViewModel(this.m_LogicSetup.ProcessInputs);
            this.m_ProcessInputsItem.ItemViewModel = this.m_ProcessInputsViewModel;
        }

        private void FillProcessOutputsOverView()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }

            this.m_ProcessOutputsViewModel = new ProcessOutputsViewModel(this.m_LogicSetup.ProcessOutputs);
            this.m_ProcessOutputsItem.ItemViewModel = this.m_ProcessOutputsViewModel;
        }

        /// <summary>
        /// Also called on its own from OnDefinitionsChanged. Unlike the other overviews, it
        /// receives the task list as well.
        /// </summary>
        private void FillDefinitionsOverView()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }

            this.m_DefinitionsViewModel = new DefinitionsViewModel(this.m_LogicSetup.LogicDefinitions, this.m_LogicSetup.MeasurementTasks);
            this.m_DefinitionsItem.ItemViewModel = this.m_DefinitionsViewModel;
        }

        private void FillDeviceSettingsOverView()
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }
            this.m_DeviceSettingsViewModel = new DeviceSettingsTabViewModel(this.m_LogicSetup.GlobalSettings.DeviceDescription);
            this.m_DeviceSettingsItem.ItemViewModel = this.m_DeviceSettingsViewModel;
        }

        /// <summary>
        /// Gives each task node one child per measurement point, then one per calculation channel,
        /// taken from the task view model's lists. All task nodes are cleared first, so a repeated
        /// call does not duplicate children. A node whose view model is not a
        /// MeasurementTaskViewModel stays empty.
        /// </summary>
        private void AddMeasurementTasksToTree()
        {
            if (this.m_MeasurementTasksItems == null)
            {
                return;
            }

            if (this.m_MeasurementTasksItems.Count == 0)
            {
                return;
            }

            foreach (SetupTreeViewItem measurementTaskItem in this.m_MeasurementTasksItems)
            {
                if (measurementTaskItem.ChildrenItems != null)
                {
                    measurementTaskItem.ChildrenItems.Clear();
                }
            }

            foreach (SetupTreeViewItem measurementTaskItem in this.m_MeasurementTasksItems)
            {
                var viewModel = measurementTaskItem.ItemViewModel as MeasurementTaskViewModel;
                if (viewModel == null)
                {
                    continue;
                }
                // Children carry the task's tag as their parent tag. For example, the points of
                // the task tagged "SetupViewTreeViewMeasurementTask 2" fall back to that task node
                // in LazyInitialization.
                var parentTag = measurementTaskItem.ItemTag;
                // measurement points
                foreach (MeasurementPointTabViewModel measurementPointModel in viewModel.MeasurementPointsList)
                {
                    var measurementPoint = measurementPointModel.MeasurementPoint;
                    // The point's tag comes from its view model. SetSelectedTreeviewItem compares
                    // these tags by the text after the SetupViewTreeViewMeasurementPoint prefix.
                    var tag = measurementPointModel.Tag;
                    measurementTaskItem.ChildrenItems.Add(new SetupTreeViewItem(this, measurementPoint, 
                        measurementPointModel.Name,
                        Setup.MeasuringPointTreeNodeToolTip,
                        tag, parentTag, "SetupMeasurementPoints")
                        {
                            ItemViewModel = measurementPointModel
                        }
                    );
                }
                // calculation channels
                foreach (CalculationChannelTabViewModel calculationChannelModel in viewModel.CalculationChannelsList)
                {
                    var calculationChannel = calculationChannelModel.CalculationChannel;
                    var tag = calculationChannelModel.Tag;
                    // Channel nodes are created without the trailing argument that point and group
                    // nodes pass.
                    measurementTaskItem.ChildrenItems.Add(new SetupTreeViewItem(this, calculationChannel,
                        calculationChannelModel.Name,
                        Setup.CalculationChannelTreeNodeToolTip,
                        tag, parentTag)
                        {
                            ItemViewModel = calculationChannelModel
                        }
                    );
                }
            }
        }

        /// <summary>
        /// The group's children and the four input node fields are cleared before the setup check,
        /// so without a setup the group is empty and the fields are null. Each Add*Node adds its
        /// node only when the helper returns one, so the group may have fewer than four children.
        /// When present, they come in the order binary, current, temperature, voltage.
        /// </summary>
        private void AddProcessInputsToTree()
        {
            this.m_ProcessInputsItem.ChildrenItems.Clear();

            this.m_BinaryInputsItem = null;
            this.m_CurrentInputsItem = null;
            this.m_TemperatureInputsItem = null;
            this.m_VoltageInputsItem = null;

            if (this.m_LogicSetup == null)
            {
                return;
            }
            var binaryInputs = this.m_LogicSetup.ProcessInputs.BinaryInputs;
            this.AddBinaryInputsNode(binaryInputs);

            var currentInputs = this.m_LogicSetup.ProcessInputs.CurrentInputs;
            this.AddCurrentInputsNode(currentInputs);

            var temperatureInputs = this.m_LogicSetup.ProcessInputs.TemperatureInputs;
            this.AddTemperatureInputsNode(temperatureInputs);

            var voltageInputs = this.m_LogicSetup.ProcessInputs.VoltageInputs;
            this.AddVoltageInputsNode(voltageInputs);
        }

        /// <summary>
        /// Same pattern for outputs, with five helpers. The multifunctional node shares its field
        /// with the binary node; see AddMultiFunctionalOutputsNode.
        /// </summary>
        private void AddProcessOutputsToTree()
        {
            this.m_ProcessOutputsItem.ChildrenItems.Clear();

            this.m_BinaryOutputsItem = null;
            this.m_CurrentOutputsItem = null;
            this.m_FrequencyOutputsItem = null;
            this.m_VoltageOutputsItem = null;

            if (this.m_LogicSetup == null)
            {
                return;
            }
            var binaryOutPuts = this.m_LogicSetup.ProcessOutputs.BinaryOutputs;
            this.AddBinaryOutputsNode(binaryOutPuts);

            var multiFunctionalOutputs = this.m_LogicSetup.ProcessOutputs.MultiFunctionalOutputs;
            this.AddMultiFunctionalOutputsNode(multiFunctionalOutputs);

            var currentOutputs = this.m_LogicSetup.ProcessOutputs.CurrentOutputs;
            this.AddCurrentOutputsNode(currentOutputs);

            var frequencyOutputs = this.m_LogicSetup.ProcessOutputs.FrequencyOutputs;
            this.AddFrequencyOutputsNode(frequencyOutputs);

            var voltageOutputs = this.m_LogicSetup.ProcessOutputs.VoltageOutputs;
            this.AddVoltageOutputsNode(voltageOutputs);
        }

        /// <summary>
        /// Also used on its own from OnDefinitionsChanged, right after FillDefinitionsOverView. The
        /// materials and transducers helpers also receive the task list.
        /// </summary>
        private void AddDefinitionsToTree()
        {
            this.m_DefinitionsItem.ChildrenItems.Clear();

            this.m_OtherMaterialsItem = null;
            this.m_OtherMediaItem = null;
            this.m_OtherTransducersItem = null;

            if (this.m_LogicSetup == null)
            {
                return;
            }
            var materialDefinitions = this.m_LogicSetup.LogicDefinitions.Materials;
            this.AddOtherMaterialsNode(materialDefinitions, this.m_LogicSetup.MeasurementTasks);

            var fluidDefinitions = this.m_LogicSetup.LogicDefinitions.Fluids;
            this.AddOtherFluidNode(fluidDefinitions);

            var transducerDefinitions = this.m_LogicSetup.LogicDefinitions.Transducers;
            this.AddOtherTransducerNode(transducerDefinitions, this.m_LogicSetup.MeasurementTasks);
        }

        /// <summary>
        /// Only m_MeasuringSettingsItem is reset before rebuilding. The other settings fields are
        /// replaced only when their helper returns a node.
        /// </summary>
        private void AddDeviceSettingsToTree()
        {
            this.m_DeviceSettingsItem.ChildrenItems.Clear();
            this.m_MeasuringSettingsItem = null;

            if (this.m_LogicSetup == null)
            {
                return;
            }
            var measureSettings = this.m_LogicSetup.GlobalSettings.MeasureSettings;
            var loggerSettings = this.m_LogicSetup.GlobalSettings.LoggerSettings;
            var deviceConnections = this.m_LogicSetup.GlobalSettings.DeviceConnections;
            var deviceDisplay = this.m_LogicSetup.GlobalSettings.DeviceDisplay;
            var totalizerSettings = this.m_LogicSetup.GlobalSettings.TotalizerSettings;

            this.AddMeasuringSettingsNode(measureSettings);
            this.AddLoggerSettingsNode(loggerSettings);
            this.AddInterfaceSettingsNode(deviceConnections);
            this.AddDisplaySettingsNode(deviceDisplay);
            this.AddTotalizerSettingsNode(totalizerSettings);
        }     
     
        /// <summary>
        /// Each Add*Node method asks TreeViewHelpers for a node bound to this view model. It stores
        /// and attaches the node only when one is returned, so a null result leaves the field as
        /// the group-level method set it.
        /// </summary>
        private void AddBinaryInputsNode(ILogicBinaryInputs binaryInputs)
        {
            var binaryInputsItem = TreeViewHelpers.CreateBinaryInputsNode(binaryInputs, this);
            if (binaryInputsItem == null)
            {
                return;
            }
            this.m_BinaryInputsItem = binaryInputsItem;
            this.m_ProcessInputsItem.ChildrenItems.Add(this.m_BinaryInputsItem);
        }

        private void AddCurrentInputsNode(ILogicCurrentInputs currentInputs)
        {
            var currentInputsItem = TreeViewHelpers.CreateCurrentInputsNode(currentInputs, this);
            if (currentInputsItem == null)
            {
                return;
            }
            this.m_CurrentInputsItem = currentInputsItem;
            this.m_ProcessInputsItem.ChildrenItems.Add(this.m_CurrentInputsItem);
        }

        private void AddTemperatureInputsNode(ILogicTemperatureInputs temperatureInputs)
        {
            var temperatureInputsItem = TreeViewHelpers.CreateTemperatureInputsNode(temperatureInputs, this);
            if (temperatureInputsItem == null)
            {
                return;
            }
            this.m_TemperatureInputsItem = temperatureInputsItem;
            this.m_ProcessInputsItem.ChildrenItems.Add(this.m_TemperatureInputsItem);
        }

        private void AddVoltageInputsNode(ILogicVoltageInputs voltageInputs)
        {
            var voltageInputsItem = TreeViewHelpers.CreateVoltageInputsNode(voltageInputs, this);
            if (voltageInputsItem == null)
            {
                return;
            }
            this.m_VoltageInputsItem = voltageInputsItem;
            this.m_ProcessInputsItem.ChildrenItems.Add(this.m_VoltageInputsItem);
        }

        private void AddBinaryOutputsNode(ILogicBinaryOutputs binaryOutputs)
        {
            // The output helpers also receive the device description's HpiModule value.
            var hpiMode = this.m_LogicSetup.GlobalSettings.DeviceDescription.HpiModule.Value;
            var binaryOutputsItem = TreeViewHelpers.CreateBinaryOutputsNode(binaryOutputs, hpiMode, this);
            if (binaryOutputsItem == null)
            {
                return;
            }
            this.m_BinaryOutputsItem = binaryOutputsItem;
            this.m_ProcessOutputsItem.ChildrenItems.Add(this.m_BinaryOutputsItem);
        }

        private void AddMultiFunctionalOutputsNode(ILogicMultiFunctionalOutputs multiFunctionalOutputs)
        {
            var hpiMode = this.m_LogicSetup.GlobalSettings.DeviceDescription.HpiModule.Value;
            var multiFunctionalOutputsItem = TreeViewHelpers.CreateMultiFunctionalOutputsNode(multiFunctionalOutputs, hpiMode, this);
            if (multiFunctionalOutputsItem == null)
            {
                return;
            }
            // Stored in m_BinaryOutputsItem, the same field AddBinaryOutputsNode uses. Because
            // this runs second, when both nodes exist the field holds this one, and the binary
            // node is reachable only through the group's children.
            this.m_BinaryOutputsItem = multiFunctionalOutputsItem;
            this.m_ProcessOutputsItem.ChildrenItems.Add(this.m_BinaryOutputsItem);
        }

        private void AddCurrentOutputsNode(ILogicCurrentOutputs currentOutputs)
        {
            var hpiMode = this.m_LogicSetup.GlobalSettings.DeviceDescription.HpiModule.Value;
            var currentOutputsItem = TreeViewHelpers.CreateCurrentOutputsNode(currentOutputs, hpiMode, this);
            if (currentOutputsItem == null)
            {
                return;
            }
            this.m_CurrentOutputsItem = currentOutputsItem;
            this.m_ProcessOutputsItem.ChildrenItems.Add(this.m_CurrentOutputsItem);
        }

        private void AddFrequencyOutputsNode(ILogicFrequencyOutputs frequencyOutputs)
        {
            var hpiMode = this.m_LogicSetup.GlobalSettings.DeviceDescription.HpiModule.Value;
            var frequencyOutputsItem = TreeViewHelpers.CreateFrequencyOutputsNode(frequencyOutputs, hpiMode, this);
            if (frequencyOutputsItem == null)
            {
                return;
            }
            this.m_FrequencyOutputsItem = frequencyOutputsItem;
            this.m_ProcessOutputsItem.ChildrenItems.Add(this.m_FrequencyOutputsItem);
        }

        private void AddVoltageOutputsNode(ILogicVoltageOutputs voltageOutputs)
        {
            var hpiMode = this.m_LogicSetup.GlobalSettings.DeviceDescription.HpiModule.Value;
            var voltageOutputsItem = TreeViewHelpers.CreateVoltageOutputsNode(voltageOutputs, hpiMode, this);
            if (voltageOutputsItem == null)
            {
                return;
            }
            this.m_VoltageOutputsItem = voltageOutputsItem;
            this.m_ProcessOutputsItem.ChildrenItems.Add(this.m_VoltageOutputsItem);
        }

        /// <summary>
        /// The materials and transducers helpers get the task list in addition to their
        /// definitions.
        /// </summary>
        private void AddOtherMaterialsNode(IMaterialDefinitions materialDefinitions, ILogicMeasurementTasks tasks)
        {
            var otherMaterialsItem = TreeViewHelpers.CreateMaterialsNode(materialDefinitions, tasks, this);
            if (otherMaterialsItem == null)
            {
                return;
            }
            this.m_OtherMaterialsItem = otherMaterialsItem;
            this.m_DefinitionsItem.ChildrenItems.Add(this.m_OtherMaterialsItem);
        }

        private void AddOtherFluidNode(IFluidDefinitions fluidDefinitions)
        {
            var mediaItem = TreeViewHelpers.CreateMediaNode(fluidDefinitions, this);
            if (mediaItem == null)
            {
                return;
            }
            this.m_OtherMediaItem = mediaItem;
            this.m_DefinitionsItem.ChildrenItems.Add(this.m_OtherMediaItem);
        }

        private void AddOtherTransducerNode(ITransducerDefinitions transducerDefinitions, ILogicMeasurementTasks tasks)
        {
            var otherTransducersItem = TreeViewHelpers.CreateTransducersNode(transducerDefinitions, tasks, this);
            if (otherTransducersItem == null)
            {
                return;
            }
            this.m_OtherTransducersItem = otherTransducersItem;
            this.m_DefinitionsItem.ChildrenItems.Add(this.m_OtherTransducersItem);
        }

        private void AddMeasuringSettingsNode(ILogicMeasureSettings measureSettings)
        {
            var measuringSettingsItem = TreeViewHelpers.CreateMeasuringSettingsNode(measureSettings, this);
            if (measuringSettingsItem == null)
            {
                return;
            }
            this.m_MeasuringSettingsItem = measuringSettingsItem;
            this.m_DeviceSettingsItem.ChildrenItems.Add(this.m_MeasuringSettingsItem);
        }

        private void AddLoggerSettingsNode(ILogicLoggerSettings loggerSettings)
        {
            var loggerSettingsItem = TreeViewHelpers.CreateLoggerSettingsNode(loggerSettings, this);
            if (loggerSettingsItem == null)
            {
                return;
            }
            this.m_LoggerSettingsItem = loggerSettingsItem;
            this.m_DeviceSettingsItem.ChildrenItems.Add(this.m_LoggerSettingsItem);
        }

        private void AddInterfaceSettingsNode(ILogicDeviceConnections deviceConnections)
        {
            var interfaceSettingsItem = TreeViewHelpers.CreateInterfaceSettingsNode(deviceConnections, this);
            if (interfaceSettingsItem == null)
            {
                return;
            }
            this.m_InterfaceSettingsItem = interfaceSettingsItem;
            this.m_DeviceSettingsItem.ChildrenItems.Add(this.m_InterfaceSettingsItem);
        }

        private void AddDisplaySettingsNode(ILogicDeviceDisplay deviceDisplay)
        {
            var displaySettingsItem = TreeViewHelpers.CreateDisplaySettingsNode(deviceDisplay, this);
            if (displaySettingsItem == null)
            {
                return;
            }
            this.m_DisplaySettingsItem = displaySettingsItem;
            this.m_DeviceSettingsItem.ChildrenItems.Add(this.m_DisplaySettingsItem);
        }

        private void AddTotalizerSettingsNode(ILogicTotalizer totalizerSettings)
        {
            var totalizerSettingsItem = TreeViewHelpers.CreateTotalizerSettingsNode(totalizerSettings, this);
            if (totalizerSettingsItem == null)
            {
                return;
            }
            this.m_TotalizerSettingsItem = totalizerSettingsItem;
            this.m_DeviceSettingsItem.ChildrenItems.Add(this.m_TotalizerSettingsItem);
        }

        /// <summary>
        /// The path for selections made in the view. It always clears the forward stack but does
        /// not set the nodes' selected flags itself.
        /// </summary>
        private void ApplySelectionFromUserAction(SetupTreeViewItem value)
        {
            // Reset the selection for the forward history
            // since we overwrite the forward history
            this.m_GoForwardHistory.Clear();

            if (this.m_SelectedTreeViewItem != null)
            {
                // Handlers leave the previous node's edit state first, so only the selected node
                // feeds the differences bindings.
                this.UnsubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
            }

            this.m_SelectedTreeViewItem = value;
            this.OnPropertyChanged(() => this.SelectedTreeViewItem);
            this.OnPropertyChanged(() => this.IsNavigationBackAvailable);
            this.OnPropertyChanged(() => this.IsNavigationForwardAvailable);
            this.TriggerDifferencesTableUpdate();

            // EditState is read from the new node here, so the node must not be null; a null
            // EditState is handled by SubscribeDifferencesChanged.
            this.SubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
        }
        
        /// <summary>
        /// Removing first makes the call repeatable: removing a handler that is not attached has no
        /// effect, so each edit state holds at most one copy of each handler. A null edit state is
        /// skipped.
        /// </summary>
        private void SubscribeDifferencesChanged(IEditState editState)
        {
            if (editState == null)
            {
                return;
            }

            this.UnsubscribeDifferencesChanged(editState);
            editState.DifferencesChanged += this.OnSelectedItemDifferencesChanged;
            editState.IsChangedChanged += this.OnSelectedItemDifferencesChanged;
            editState.ErrorMessagesChanged += this.OnSetupErrorMessagesChanged;
        }

        /// <summary>
        /// Reverse of SubscribeDifferencesChanged. Every path that replaces m_SelectedTreeViewItem
        /// calls it on the old node first.
        /// </summary>
        private void UnsubscribeDifferencesChanged(IEditState editState)
        {
            if (editState == null)
            {
                return;
            }

            editState.ErrorMessagesChanged -= this.OnSetupErrorMessagesChanged;
            editState.IsChangedChanged -= this.OnSelectedItemDifferencesChanged;
            editState.DifferencesChanged -= this.OnSelectedItemDifferencesChanged;
        }

        /// <summary>
        /// Used by Back and Forward. Unlike ApplySelectionFromUserAction, it sets the nodes'
        /// selected flags itself and leaves both stacks as the caller arranged them.
        /// </summary>
        private void SelectTreeViewItem(HistoryItem newItem)
        {
            if (this.m_SelectedTreeViewItem != null)
            {
                this.m_SelectedTreeViewItem.SetSelectedInternal(false);

                this.UnsubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
            }
            this.m_SelectedTreeViewItem = newItem.TreeViewItem;
            // Restores the tab that was open when the history entry was recorded.
            this.m_SelectedTreeViewItem.TabItemIndex = newItem.TabIndex;
            this.m_SelectedTreeViewItem.SetSelectedInternal(true);
            this.OnPropertyChanged(() => this.SelectedTreeViewItem);
            this.OnPropertyChanged(() => this.IsNavigationBackAvailable);
            this.OnPropertyChanged(() => this.IsNavigationForwardAvailable);
            this.TriggerDifferencesTableUpdate();

            this.SubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
        }

        /// <summary>
        /// Refreshes the overview view models in place, without rebuilding any node. The task view
        /// models are cast directly, which holds because InitializeAndShowActiveDataset gives every
        /// task node a MeasurementTaskViewModel. The device settings overview and the second-level
        /// node view models are not updated here.
        /// </summary>
        private void UpdateAll()
        {
            if (this.m_TransmitterViewModel != null)
            {
                this.m_TransmitterViewModel.Update();
            }
            if (this.m_MeasurementTasksItems != null)
            {
                foreach (MeasurementTaskViewModel measurementTaskViewModel in this.m_MeasurementTasksItems.Select(item => (MeasurementTaskViewModel)item.ItemViewModel))
                {
                    measurementTaskViewModel.Update();
                }
            }
            if (this.m_ProcessInputsViewModel != null)
            {
                this.m_ProcessInputsViewModel.Update();
            }
            if (this.m_ProcessOutputsViewModel != null)
            {
                this.m_ProcessOutputsViewModel.Update();
            }
            if (this.m_DefinitionsViewModel != null)
            {
                this.m_DefinitionsViewModel.Update();
            }
        }

        /// <summary>
        /// Wraps each entry of DeviceControlViewModel.StandardExampleSetups. Clearing first makes a
        /// repeated call replace the entries rather than append to them.
        /// </summary>
        private void AddStandardSetups()
        {
            this.m_StandardSetups.Clear();

            IEnumerable<ISetupInformation> standardSetups = DeviceControlViewModel.StandardExampleSetups;
            foreach (ISetupInformation standardSetup in standardSetups)
            {
                this.m_StandardSetups.Add(new StandardSetupFileViewModel(standardSetup));
            }
        }

        private void ResetList()
        {
            // workaround for triggering the databinding again
            // we create a copy of the target, delete the ObservableCollection
            // and add everything again to refresh the listbox
            List<StandardSetupFileViewModel> standardSetups = StandardSetups.ToList();
            // The copy taken before this is what is iterated, because the collection itself is
            // emptied here.
            StandardSetups.Clear();
            foreach (StandardSetupFileViewModel standardSetup in standardSetups)
            {
                StandardSetups.Add(standardSetup);
            }
        }

        /// <summary>
        /// Raises RootItems for the same collection instance once the view models have been
        /// updated.
        /// </summary>
        private void UpdateTreeView()
        {
            this.UpdateAll();

            this.OnPropertyChanged(() => this.RootItems);
        }

        /// <summary>
        /// Any change to the task list rebuilds the tree; events from other senders are ignored.
        /// </summary>
        private void OnMeasurementTasksChanged(object sender, EventArgs e)
        {
            var measurementTasks = sender as ILogicMeasurementTasks;
            if (measurementTasks == null)
            {
                return;
            }

            this.ActualizeMeasurementTasks();
        }

        /// <summary>
        /// A change to one task's point list also rebuilds everything, since point nodes and their
        /// handlers are created only during initialization.
        /// </summary>
        private void OnMeasurementPointsChanged(object sender, EventArgs e)
        {
            var measurementTask = sender as ILogicMeasurementTask;
            if (measurementTask == null)
            {
                return;
            }

            this.ActualizeMeasurementTasks();
        }

        /// <summary>
        /// After the rebuild, m_TransmitterViewModel is a new instance from
        /// FillTransmitterOverview, and it is updated once more here.
        /// </summary>
        private void ActualizeMeasurementTasks()
        {
            this.ResetAndLazyInitialize();
            if (this.m_TransmitterViewModel != null)
            {
                this.m_TransmitterViewModel.Update();
            }
        }

        /// <summary>
        /// Rebuild that keeps the selection. ResetInternal runs before
        /// RememberTreeViewItemAndTabIndex, which still works because ResetInternal leaves
        /// m_SelectedTreeViewItem set. LazyInitialize then builds the new tree and searches it for
        /// the remembered tag. History is cleared because its entries point at the discarded nodes.
        /// </summary>
        private void ResetAndLazyInitialize()
        {
            this.m_GoBackHistory.Clear();
            this.m_GoForwardHistory.Clear();
            this.ResetInternal();
            this.RememberTreeViewItemAndTabIndex();
            this.LazyInitialize();
        }

        /// <summary>
        /// Chooses a selection in this order: the remembered node by tag and tab index, unless
        /// m_ResetTreeviewSelection is set; then the remembered parent by tag, with tab 0; then the
        /// root. For example, a calculation channel whose tag no longer exists falls back to its
        /// task node by parent tag, and if that task is gone too, the root is selected.
        /// </summary>
        private void LazyInitialization()
        {
            this.InitializeAndShowActiveDataset();
            if (!this.m_ResetTreeviewSelection && this.FindTreeViewItemByTag(this.m_TreeViewItemTag, this.m_TreeViewTabItemIndex))
            {
                return;
            }
            if (this.FindTreeViewItemByTag(this.m_TreeViewItemParentTag, 0))
            {
                return;
            }
            SetupTreeViewItem rootItem = this.m_RootItems.FirstOrDefault();
            if (rootItem != null)
            {
                if (this.m_SelectedTreeViewItem != null)
                {
                    this.UnsubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
                }
                // The root is selected by hand here without touching history, much as
                // SelectCurrentTreeViewItem does for the first two choices.
                this.m_SelectedTreeViewItem = rootItem;
                this.m_SelectedTreeViewItem.SetSelectedInternal(true);
                this.OnPropertyChanged(() => this.SelectedTreeViewItem);
                this.TriggerDifferencesTableUpdate();
                this.SubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
            }
            // The flag is cleared so it affects a single initialization.
            this.m_ResetTreeviewSelection = false;
        }

        /// <summary>
        /// HasDifferences and DifferencesTable are computed properties, so every event that affects
        /// them must come through here.
        /// </summary>
        private void TriggerDifferencesTableUpdate()
        {
            this.OnPropertyChanged(() => this.HasDifferences);
            this.OnPropertyChanged(() => this.DifferencesTable);
        }

        /// <summary>
        /// Searches only three levels: roots, their children and their grandchildren, for example
        /// root, task, point or root, group, input node. The first match wins and is selected as a
        /// side effect of SetSelectedTreeviewItem. A blank tag, such as the initial empty value,
        /// returns false at once.
        /// </summary>
        private bool FindTreeViewItemByTag(string itemTag, int itemTabIndex)
        {
            if (string.IsNullOrWhiteSpace(itemTag))
            {
                return false;
            }
            foreach (SetupTreeViewItem treeviewItem in this.m_RootItems)
            {
                bool found = this.SetSelectedTreeviewItem(itemTag, treeviewItem, itemTabIndex);
                if (found)
                {
                    return true;
                }
                foreach (ISetupTreeViewItem childItem in treeviewItem.ChildrenItems)
                {
                    var childTreeviewItem = childItem as SetupTreeViewItem;
                    if (childTreeviewItem == null)
                    {
                        continue;
                    }
                    bool childItemFound = this.SetSelectedTreeviewItem(itemTag, childTreeviewItem, itemTabIndex);
                    if (childItemFound)
                    {
                        return true;
                    }
                    var children = childTreeviewItem.ChildrenItems;
                    if (children == null || children.Count == 0)
                    {
                        continue;
                    }
                    IEnumerable<SetupTreeViewItem> childChildItems = children.OfType<SetupTreeViewItem>();
                    // Any stops at the first true value from the deferred Select, so at most one
                    // grandchild is selected.
                    if (childChildItems.Select(childchildItem => this.SetSelectedTreeviewItem(itemTag, childchildItem, itemTabIndex)).Any(childChildItemFound => childChildItemFound))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Matches a remembered tag against one node and selects the node on a match. When both
        /// tags contain the measurement point prefix, they are compared by their trimmed tails
        /// after the prefix, and the tab index may shift by one along the way. All other tags must
        /// be exactly equal.
        /// </summary>
        private bool SetSelectedTreeviewItem(string lastItemTag, SetupTreeViewItem treeviewItem, int tabItemIndex)
        {
            if (lastItemTag.Contains("SetupViewTreeViewMeasurementPoint") && treeviewItem.ItemTag.Contains("SetupViewTreeViewMeasurementPoint"))
            {
                int indexItem = "SetupViewTreeViewMeasurementPoint".Length;
                string lastItemTail = lastItemTag.Substring(indexItem).Trim();
                string itemTagTail = treeviewItem.ItemTag.Substring(indexItem).Trim();
                // When the node's tail is longer, it matches if it contains the remembered tail.
                // Example: remembered tail "1", node tail "12", tab 5. The node matches, and
                // because the node tail has length 2 and 5 > 4, the tab becomes 6.
                if (itemTagTail.Length > lastItemTail.Length)
                {
                    if (itemTagTail.Contains(lastItemTail))
                    {
                        if (itemTagTail.Length == 2 && tabItemIndex > 4)
                        {
                            ++tabItemIndex;
                        }
                        this.SelectCurrentTreeViewItem(treeviewItem, tabItemIndex);
                        return true;
                    }
                }
                else if (itemTagTail.Length < lastItemTail.Length)
                {
                    // When the node's tail is shorter, the tab is adjusted first, and only this
                    // call's copy changes. Example: remembered tail "12", node tail "1", tab 6.
                    // Since 6 > 5 the tab becomes 5; "12" contains "1", so the node matches with
                    // tab 5.
                    if (itemTagTail.Length == 1 && tabItemIndex > 5)
                    {
                        --tabItemIndex;
                    }
                    if (lastItemTail.Contains(itemTagTail))
                    {
                        this.SelectCurrentTreeViewItem(treeviewItem, tabItemIndex);
                        return true;
                    }
                    // A node tail that is empty has already matched through Contains(""), so
                    // Substring only sees non-empty text here. Example: remembered tail "123",
                    // node tail "14". "14" is not contained in "123", but its first character "1"
                    // is, so the node matches.
                    var tabIndexItem = itemTagTail.Substring(0, 1);
                    if (lastItemTail.Contains(tabIndexItem))
                    {
                        this.SelectCurrentTreeViewItem(treeviewItem, tabItemIndex);
                        return true;
                    }
                }
                else if (lastItemTail == itemTagTail)
                {
                    // Equal lengths match only on equal text; for example, "12" against "21"
                    // fails.
                    this.SelectCurrentTreeViewItem(treeviewItem, tabItemIndex);
                    return true;
                }
            }
            else if (lastItemTag == treeviewItem.ItemTag)
            {
                // Reached when either tag lacks the point prefix, so non-point tags need exact
                // equality.
                this.SelectCurrentTreeViewItem(treeviewItem, tabItemIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects a node found by tag without recording history. A negative tabItemIndex leaves
        /// the node's own tab as it is. Otherwise the tab is set, and for a measurement point node
        /// the remembered inner tab is reapplied when it is 0 or more. The navigation availability
        /// flags are not raised here.
        /// </summary>
        private void SelectCurrentTreeViewItem(SetupTreeViewItem treeviewItem, int tabItemIndex)
        {
            if (this.m_SelectedTreeViewItem != null)
            {
                this.UnsubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
            }
            this.m_SelectedTreeViewItem = treeviewItem;
            if (tabItemIndex >= 0)
            {
                this.m_SelectedTreeViewItem.TabItemIndex = tabItemIndex;
                if (this.m_TreeViewSubTabItemIndex >= 0)
                {
                    var viewModel = this.m_SelectedTreeViewItem.ItemViewModel as IViewModelWithTabControl;
                    if (this.m_SelectedTreeViewItem.ItemTag.Contains("SetupViewTreeViewMeasurementPoint") && viewModel != null)
                    {
                        IViewModelWithTabControl measPointTabControl = viewModel.SubTabControlAccess;
                        if (measPointTabControl != null)
                        {
                            measPointTabControl.SelectTabItemIndex(this.m_TreeViewSubTabItemIndex);
                        }
                    }
                }
            }
            this.m_SelectedTreeViewItem.SetSelectedInternal(true);
            this.OnPropertyChanged(() => this.SelectedTreeViewItem);
            this.TriggerDifferencesTableUpdate();
            this.SubscribeDifferencesChanged(this.m_SelectedTreeViewItem.EditState);
        }

        /// <summary>
        /// Refreshes the libraries overview, then the first OtherMaterialsViewModel found among the
        /// libraries node's children. The break stops after that one view model.
        /// </summary>
        private void OnSelectedMaterialChanged(object sender, EventArgs args)
        {
            this.UpdateDefinitionsOverviews();

            if (this.m_DefinitionsItem == null)
            {
                return;
            }
            foreach (OtherMaterialsViewModel otherMaterialsViewModel in this.m_DefinitionsItem.ChildrenItems.Select(childItem => childItem.ItemViewModel).OfType<OtherMaterialsViewModel>())
            {
                otherMaterialsViewModel.Update();
                break;
            }
        }

        /// <summary>
        /// Same shape as OnSelectedMaterialChanged, but for the first OtherFluidsViewModel under
        /// the libraries node.
        /// </summary>
        private void OnOtherFluidsChanged(object sender, EventArgs args)
        {
            this.UpdateDefinitionsOverviews();

            if (this.m_DefinitionsItem == null)
            {
                return;
            }
            foreach (OtherFluidsViewModel otherFluidsViewModel in this.m_DefinitionsItem.ChildrenItems.Select(childItem => childItem.ItemViewModel).OfType<OtherFluidsViewModel>())
            {
                otherFluidsViewModel.Update();
                break;
            }
        }

        /// <summary>
        /// Same shape again, this time for the first OtherTransducersViewModel.
        /// </summary>
        private void OnSelectedTransducerChanged(object sender, EventArgs args)
        {
            this.UpdateDefinitionsOverviews();

            foreach (OtherTransducersViewModel otherTransducersViewModel in this.m_DefinitionsItem.ChildrenItems.Select(childItem => childItem.ItemViewModel).OfType<OtherTransducersViewModel>())
            {
                otherTransducersViewModel.Update();
                break;
            }
        }

        /// <summary>
        /// Does nothing before the libraries overview exists.
        /// </summary>
        private void UpdateDefinitionsOverviews()
        {
            if (this.m_DefinitionsViewModel != null)
            {
                this.m_DefinitionsViewModel.UpdateDefinitions();
            }
        }

        /// <summary>
        /// A linkage change on any point refreshes the linkages on the process inputs overview and
        /// on each input node's view model found by as-cast. Absent nodes and view models of
        /// another type are skipped, and nothing happens without a setup.
        /// </summary>
        private void OnLinkagesChanged(object sender, EventArgs e)
        {
            if (this.m_LogicSetup == null)
            {
                return;
            }

            if (this.m_ProcessInputsViewModel != null)
            {
                this.m_ProcessInputsViewModel.UpdateLinkages();
            }
            if (this.m_BinaryInputsItem != null)
            {
                var binaryInputsViewModel = this.m_BinaryInputsItem.ItemViewModel as BinaryInputsViewModel;
                if (binaryInputsViewModel != null)
                {
                    binaryInputsViewModel.UpdateLinkages();
                }
            }
            if (this.m_CurrentInputsItem != null)
            {
                var voltageInputsViewModel = this.m_CurrentInputsItem.ItemViewModel as VoltageInputsViewModel;
                if (voltageInputsViewModel != null)
                {
                    voltageInputsViewModel.UpdateLinkages();
                }
            }
            if (this.m_TemperatureInputsItem != null)
            {
                var temperatureInputsViewModel = this.m_TemperatureInputsItem.ItemViewModel as TemperatureInputsViewModel;
                if (temperatureInputsViewModel != null)
                {
                    temperatureInputsViewModel.UpdateLinkages();
                }
            }
            if (this.m_VoltageInputsItem != null)
            {
                var voltageInputsViewModel = this.m_VoltageInputsItem.ItemViewModel as VoltageInputsViewModel;
                if (voltageInputsViewModel != null)
                {
                    voltageInputsViewModel.UpdateLinkages();
                }
            }
        }


        /// <summary>
        /// Back stack, with the most recently left node on top. The SelectedTreeViewItem setter,
        /// AddHistoryItem and Forward push onto it, and every reset clears it.
        /// </summary>
        private readonly Stack<HistoryItem> m_GoBackHistory;
        /// <summary>
        /// Forward stack. Only Back fills it, and any selection through
        /// ApplySelectionFromUserAction empties it.
        /// </summary>
        private readonly Stack<HistoryItem> m_GoForwardHistory;

        /// <summary>
        /// Nodes registered through AddChildTreeViewItem, used only to release their events on
        /// reset.
        /// </summary>
        private readonly List<SetupTreeViewItem> m_TreeViewItems = new List<SetupTreeViewItem>(); 

        /// <summary>
        /// Null before the first LazyInitialize and between ResetInternal and the next
        /// InitializeAndShowActiveDataset; most members check for this.
        /// </summary>
        private ILogicSetup m_LogicSetup;

        private ObservableCollection<SetupTreeViewItem> m_RootItems;
        /// <summary>
        /// The current node. Reset and ResetAndLazyInitialize also read it to remember which tag to
        /// restore.
        /// </summary>
        private SetupTreeViewItem m_SelectedTreeViewItem;

        private SetupTreeViewItem m_TransmitterItem;
        /// <summary>
        /// Task nodes in setup order, the same objects placed under m_TransmitterItem; null after
        /// ResetInternal.
        /// </summary>
        private List<SetupTreeViewItem> m_MeasurementTasksItems;
        private SetupTreeViewItem m_ProcessInputsItem;
        private SetupTreeViewItem m_ProcessOutputsItem;
        private SetupTreeViewItem m_DefinitionsItem;
        private SetupTreeViewItem m_DeviceSettingsItem;

        /// <summary>
        /// Second-level nodes created by TreeViewHelpers. Each stays null when its helper returned
        /// none, and the unsubscribe and linkage code skips null ones.
        /// </summary>
        private SetupTreeViewItem m_BinaryInputsItem;
        private SetupTreeViewItem m_CurrentInputsItem;
        private SetupTreeViewItem m_TemperatureInputsItem;
        private SetupTreeViewItem m_VoltageInputsItem;
        private SetupTreeViewItem m_BinaryOutputsItem;
        private SetupTreeViewItem m_CurrentOutputsItem;
        private SetupTreeViewItem m_FrequencyOutputsItem;
        private SetupTreeViewItem m_VoltageOutputsItem;
        private SetupTreeViewItem m_OtherMaterialsItem;
        private SetupTreeViewItem m_OtherMediaItem;
        private SetupTreeViewItem m_OtherTransducersItem;
        private SetupTreeViewItem m_MeasuringSettingsItem;
        private SetupTreeViewItem m_LoggerSettingsItem;
        private SetupTreeViewItem m_InterfaceSettingsItem;
        private SetupTreeViewItem m_DisplaySettingsItem;
        private SetupTreeViewItem m_TotalizerSettingsItem;

        /// <summary>
        /// Overview view models for the root and the four groups, recreated on each initialization.
        /// </summary>
        private TransmitterViewModel m_TransmitterViewModel;
        private ProcessInputsViewModel m_ProcessInputsViewModel;
        private ProcessOutputsViewModel m_ProcessOutputsViewModel;
        private DefinitionsViewModel m_DefinitionsViewModel;
        private DeviceSettingsTabViewModel m_DeviceSettingsViewModel;

        /// <summary>
        /// When true, LazyInitialization skips the exact-tag lookup once; it is reset to false at
        /// the end of that method.
        /// </summary>
        private bool m_ResetTreeviewSelection;

        /// <summary>
        /// Readonly, so the bound collection instance never changes and ResetList refreshes it in
        /// place.
        /// </summary>
        private readonly ObservableCollection<StandardSetupFileViewModel> m_StandardSetups;
        private bool m_IsLoadStandardSetupsOpen;

        /// <summary>
        /// Tag of the last remembered selection. It is empty at first, which FindTreeViewItemByTag
        /// treats as no match.
        /// </summary>
        private string m_TreeViewItemTag;
        private string m_TreeViewItemParentTag;
        /// <summary>
        /// Tab index of the remembered node, passed to the exact-tag lookup; the parent-tag lookup
        /// uses 0 instead.
        /// </summary>
        private int m_TreeViewTabItemIndex;
        /// <summary>
        /// Inner tab of a remembered measurement point; -1 means there is none to restore.
        /// </summary>
        private int m_TreeViewSubTabItemIndex;
    }
}
