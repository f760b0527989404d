/*
 * Base class for tab view models that follow the active connection and its device data and rebuild
 * their content in stages. Every instance registers itself in the static AllTabs list and listens
 * to the static connection change event, then re-wires its handlers whenever the connection or
 * device data changes. Device data or selection changes reach a subclass only when UpdatingType
 * matches. They then run WriteConfiguration, Reset, Initialize and, for the visible tab,
 * LazyInitialize. InitializationState records the stages already done, so activation runs only the
 * missing work and lazy work waits until the tab is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common.Helper;
using SciChart.Core.Extensions;

namespace LordeNo.UI.Common
{
    public abstract class TabViewModelBase : SelectionViewModelBase
    {
        private bool m_IsActive;
        private bool m_IsEnabled;
        private bool m_ShowNotification;
        /// <summary>
        /// Set per tab; when false, simulation state changes leave the tab untouched.
        /// </summary>
        private readonly bool m_ResetOnSimulationStateChange;
        /// <summary>
        /// Kept so that handlers are detached from the same objects they were attached to.
        /// </summary>
        private ConnectionViewModel m_ActiveConnection;
        /// <summary>
        /// Can differ from m_ActiveConnection.DeviceData after a device data change on the same
        /// connection.
        /// </summary>
        private DeviceDataViewModel m_ActiveDeviceData;
        /// <summary>
        /// Evaluated on every DisplayName read; UpdateMainTabConfigurationDisplayName replaces it.
        /// </summary>
        private Func<string> m_GetLocalizationFunction;
        
        /// <summary>
        /// One colorizer shared by all tabs; any tab's selection change sets its visibility.
        /// </summary>
        public static readonly DataSetColorizerViewModel DataSetColorizer;
        
        /// <summary>
        /// Each tab adds itself here in its constructor.
        /// </summary>
        public static List<TabViewModelBase> AllTabs { get; private set; }

        static TabViewModelBase()
        {
            DataSetColorizer = new DataSetColorizerViewModel();
            AllTabs = new List<TabViewModelBase>();
        }

        /// <summary>
        /// The base receives the name produced at construction time, while DisplayName keeps
        /// calling the function, so later text changes show after FireDisplayNameChanged. The
        /// subscription to the static CommonData event keeps a reference to this instance as long
        /// as it stays attached.
        /// </summary>
        protected TabViewModelBase(TabTypes type, TabUpdateType updateType, Func<string> getLocalization, bool showOverView,
                                       bool canCompare, bool resetOnSimulationStateChange)
            : base(getLocalization.Invoke())
        {
            AllTabs.Add(this);
            TabTyp = type;
            UpdatingType = updateType;
            m_GetLocalizationFunction = getLocalization;
            ShowOverview = showOverView;
            CanCompare = canCompare;
            m_ResetOnSimulationStateChange = resetOnSimulationStateChange;

            CommonData.ActiveConnectionChanged += ActiveConnectionChanged;

            m_ActiveConnection = CommonData.ActiveConnection;
            m_ActiveDeviceData = m_ActiveConnection != null ? m_ActiveConnection.DeviceData : null;

            SubscribeConnection(m_ActiveConnection);

            InitializationState = InitializeState.Uninitialized;
            m_ShowNotification = false;
        }

        /// <summary>
        /// Returns the state of the initialization
        /// </summary>
        protected InitializeState InitializationState { get; private set; }

        #region Events

        /// <summary>
        /// NoUpdate tabs do nothing, and a tab needs device data and, if it updates per data set,
        /// an active data set. Then a fresh tab runs both stages and a tab initialized while hidden
        /// runs only the lazy stage. A fully initialized tab gets ReInitialize, which leaves the
        /// state at LazyInitialized.
        /// </summary>
        protected virtual void TabWasActivated()
        {
            if (UpdatingType == TabUpdateType.NoUpdate) return;
            if (!HasActiveDeviceData) return;
            if (!HasActiveDataSet && UpdatingType == TabUpdateType.DataSet) return;

            switch (InitializationState)
            {
                case InitializeState.Uninitialized:
                    InitializeInternal();
                    LazyInitializeInternal();
                    break;
                case InitializeState.Initialized:
                    LazyInitializeInternal();
                    break;
                case InitializeState.LazyInitialized:
                    ReInitialize();
                    break;
                default:
                    return;
            }
        }

        protected virtual void TabWasDeactivated()
        {
        }

        protected virtual void ActiveConnectionChanged(ConnectionViewModel connection)
        {
            OnPropertyChanged(() => ActiveConnection);
        }

        /// <summary>
        /// Only DeviceData tabs rebuild here; DataSet tabs rebuild in ActiveSelectionChanged, which
        /// the handlers call right after this.
        /// </summary>
        protected virtual void ActiveDeviceDataChanged(DeviceDataViewModel deviceData)
        {
            OnPropertyChanged(() => ActiveDeviceData);
            OnPropertyChanged(() => ActiveDeviceControl);

            UpdateEnabledState();

            if (UpdatingType != TabUpdateType.DeviceData) return;

            ActiveChanged(deviceData);
        }

        protected virtual void ActiveSelectionChanged(DataSetViewModel dataSet)
        {
            OnPropertyChanged(() => ActiveDataSet);

            UpdateEnabledState();

            // The colorizer shows when more than one active or compared set is not a setup; e.g.
            // two measurements plus one setup make it visible.
            DataSetColorizer.IsVisible = ActiveAndCompareSetsSorted.Count(d => !d.IsSetup) > 1;

            FireDisplayNameChanged();

            if (UpdatingType != TabUpdateType.DataSet) return;

            ActiveChanged(dataSet);
        }

        protected virtual void SignalSnapsChanged()
        {
            UpdateEnabledState();
        }

        /// <summary>
        /// Saves the settings and resets before rebuilding. Only Initialize runs here, so the lazy
        /// stage waits for the next activation even if the tab is currently shown.
        /// </summary>
        protected virtual void SimulationStateChanged(ESimulationState state)
        {
            if (!m_ResetOnSimulationStateChange) return;

            WriteConfiguration();
            ResetInternal();

            // Without a data set the tab stays Uninitialized.
            if (!HasActiveDataSet) return;

            InitializeInternal();
        }

        protected virtual void ConnectionStateChanged(ELogicConnectionState oldState, ELogicConnectionState newState)
        {
            // do nothing by default
        }

        #endregion

        #region Properties

        public override string DisplayName
        {
            get
            {
                return m_GetLocalizationFunction();
            }
        }

        public TabTypes TabTyp { get; private set; }

        public TabUpdateType UpdatingType { get; private set; }

        public bool ShowOverview { get; private set; }

        public bool CanCompare { get; private set; }

        /// <summary>
        /// The activation and deactivation hooks run only on an actual change of the value.
        /// </summary>
        public bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                if (value == m_IsActive) return;

                m_IsActive = value;
                OnPropertyChanged(() => IsActive);

                if (value)
                {
                    TabWasActivated();
                }
                else
                {
                    TabWasDeactivated();
                }
            }
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set
            {
                if (value == m_IsEnabled) return;

                m_IsEnabled = value;
                OnPropertyChanged(() => IsEnabled);
            }
        }
        
        public bool ShowNotification
        {
            get { return m_ShowNotification; }
            set
            {
                if (value == m_ShowNotification) return;

                m_ShowNotification = value;
                OnPropertyChanged(() => ShowNotification);
            }
        }

        /// <summary>
        /// Returns whether this tab is currently resetting itself, like after a simulation status transition.
        /// </summary>
        protected bool IsResetting { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// The display name is refreshed for every tab before the guards. The guards match
        /// activation, and then the tab resets and initializes. The lazy stage runs at once only
        /// for the visible tab; the others catch up when they are activated.
        /// </summary>
        public virtual void LordeNoConfigurationChanged()
        {
            FireDisplayNameChanged();
            if (UpdatingType == TabUpdateType.NoUpdate) return;
            if (!HasActiveDeviceData) return;
            if (!HasActiveDataSet && UpdatingType == TabUpdateType.DataSet) return;

            ResetInternal();
            InitializeInternal();

            if ( IsActive )
                LazyInitializeInternal();
        }

        public virtual void SelectedRangeChanged()
        {
            // do nothing by default
        }

        public virtual void UpdateEnabledState()
        {
            
        }

        public virtual void WriteConfiguration()
        {
            
        }

        protected virtual void Reset()
        {
            // do nothing by default
        }

        protected virtual void Initialize()
        {
            // do nothing by default
        }

        protected virtual void LazyInitialize()
        {
            // do nothing by default
        }

        protected virtual void ReInitialize()
        {
            // do nothing by default
        }

        /// <summary>
        /// Rebuilds the name function from the current ShowNotification value. The ShowNotification
        /// setter does not call this, so the flag must be set first.
        /// </summary>
        public void UpdateMainTabConfigurationDisplayName()
        {
            m_GetLocalizationFunction = m_ShowNotification ? new Func<string>( () => Localization.UI.UI.ConfigurationViewNewUpdateAvailable) : new Func<string>(() => Localization.UI.UI.CommonConfiguration);
            FireDisplayNameChanged();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handlers are first detached from the old connection and from the last device data seen,
        /// which may be newer than the connection's own. Removing a delegate that is not attached
        /// has no effect. The new connection is attached next, and the notifications then run from
        /// connection down to selection, so subclasses see the new device data before the selection
        /// change.
        /// </summary>
        private void ActiveConnectionChanged(object sender, ConnectionEventArgs e)
        {
            UnSubscribeConnection(m_ActiveConnection);
            UnsubscribeDeviceData(m_ActiveDeviceData);

            m_ActiveConnection = e.Connection;
            m_ActiveDeviceData = m_ActiveConnection != null ? m_ActiveConnection.DeviceData : null;

            SubscribeConnection(m_ActiveConnection);

            ActiveConnectionChanged(m_ActiveConnection);
            ActiveDeviceDataChanged(m_ActiveDeviceData);
            ActiveSelectionChanged(ActiveDataSet);
        }

        /// <summary>
        /// Swaps the subscriptions to the new device data, then runs the same device data and
        /// selection notifications as a connection change.
        /// </summary>
        private void DeviceDataChanged(object sender, ActiveDeviceDataChangedEventArgs e)
        {
            UnsubscribeDeviceData(m_ActiveDeviceData);
            
            m_ActiveDeviceData = e.ActiveDeviceData;

            SubscribeDeviceData(m_ActiveDeviceData);

            ActiveDeviceDataChanged(m_ActiveDeviceData);
            ActiveSelectionChanged(ActiveDataSet);
        }

        private void DeviceData_SignalSnapsChanged(object sender, EventArgs e)
        {
            SignalSnapsChanged();
        }

        private void DeviceData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ActiveSelectionChanged(e.DataSet);
        }

        private void DeviceData_SelectedRangeChanged(object sender, EventArgs e)
        {
            SelectedRangeChanged();
        }

        /// <summary>
        /// Maps connection states to simulation states: an active file is stopped, a running file
        /// simulation runs. Going back to an idle transmitter counts as stopped only when coming from
        /// a file state, so an ordinary connect triggers no reset.
        /// </summary>
        private void StateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if ( e.NewState == ELogicConnectionState.FileActive )
                SimulationStateChanged(ESimulationState.Stopped);
            else if ( e.NewState == ELogicConnectionState.FileSimulationRunning )
                SimulationStateChanged(ESimulationState.Running);
            else if ( e.NewState == ELogicConnectionState.TransmitterIdle )
            {
                if ( e.OldState == ELogicConnectionState.FileActive || e.OldState == ELogicConnectionState.FileSimulationRunning )
                    SimulationStateChanged(ESimulationState.Stopped);
            }

            // Runs for every transition, after any simulation handling.
            ConnectionStateChanged(e.OldState, e.NewState);
        }

        #endregion

        #region Private Methods

        private void UnSubscribeConnection(ConnectionViewModel connection)
        {
            if (connection == null) return;

            connection.ConnectionStateChanged -= StateChanged;
            connection.ActiveDeviceDataChanged -= DeviceDataChanged;

            UnsubscribeDeviceData(connection.DeviceData);
        }

        private void UnsubscribeDeviceData(DeviceDataViewModel deviceData)
        {
            if (deviceData == null) return;

            deviceData.SignalSnapsChanged -= DeviceData_SignalSnapsChanged;
            deviceData.SelectionChanged -= DeviceData_SelectionChanged;
            deviceData.SelectedRange.SelectedRangeChanged -= DeviceData_SelectedRangeChanged;
        }

        private void SubscribeConnection(ConnectionViewModel connection)
        {
            if (connection == null) return;

            connection.ConnectionStateChanged += StateChanged;
            connection.ActiveDeviceDataChanged += DeviceDataChanged;

            SubscribeDeviceData(connection.DeviceData);
        }

        private void SubscribeDeviceData(DeviceDataViewModel deviceData)
        {
            if (deviceData == null) return;

            deviceData.SignalSnapsChanged += DeviceData_SignalSnapsChanged;
            deviceData.SelectionChanged += DeviceData_SelectionChanged;
            deviceData.SelectedRange.SelectedRangeChanged += DeviceData_SelectedRangeChanged;
        }

        /// <summary>
        /// Saves the current settings before anything is cleared. A reset happens only when some
        /// stage had run, and with null data the tab stays Uninitialized until the next change.
        /// </summary>
        private void ActiveChanged(ViewModelBase data)
        {
            WriteConfiguration();

            // not uninitialized means that the tab was initialized before
            if (InitializationState != InitializeState.Uninitialized)
            {
                ResetInternal();
            }

            if (data == null) return;

            InitializeInternal();

            if (IsActive)
                LazyInitializeInternal();
        }

        private void FireDisplayNameChanged()
        {
            OnPropertyChanged(() => DisplayName);
        }

        /// <summary>
        /// IsResetting is true only while Reset runs and is cleared even if Reset throws; in that
        /// case the state keeps its previous value.
        /// </summary>
        private void ResetInternal()
        {
            try
            {
                IsResetting = true;
                Reset();
                InitializationState = InitializeState.Uninitialized;
            }
            finally
            {
                IsResetting = false;
            }
        }

        /// <summary>
        /// The state advances only after the hook returns, so an exception leaves it at the earlier
        /// stage.
        /// </summary>
        private void InitializeInternal()
        {
            Initialize();
            InitializationState = InitializeState.Initialized;
        }

        private void LazyInitializeInternal()
        {
            LazyInitialize();
            InitializationState = InitializeState.LazyInitialized;
        }
        #endregion
    }
}
