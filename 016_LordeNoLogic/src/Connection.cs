/*
 * Links one data source at a time (a live device connection, a loaded file or a built-in example
 * setup) to a logic-level DeviceData, and reports every change to listeners through events. Each
 * entry point (Connect, LoadFile, LoadStandardExampleSetup) first calls Close, builds a fresh
 * DeviceData over a provider-created IDeviceData, installs it through SetDeviceData, and moves
 * ConnectionState through SetState. Device and simulation callbacks arrive through the handlers
 * below and are mapped onto ELogicConnectionState values. Restoring works in two steps:
 * PrepareRestore loads a separate restore DeviceData, and RestoreSetup later copies one of its
 * setups into the active data after a conflict check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Logic
{
    /// <summary>
    /// Represents the connection to a <see cref="VirtualDeviceData">(virtual) device</see>.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Business class - Will be refactored later")]
    public class Connection : ILogicConnection, IDisposable
    {
        #region Fields

        /// <summary>
        /// Shared trace source used by every instance for the log messages written below.
        /// </summary>
        private static readonly Source s_Log = new Source("Logic.Connection");

        /// <summary>
        /// Holds the parameters of the current connection kind. Connect fills it, the DeviceControl
        /// wrapper receives it, and Close resets it.
        /// </summary>
        private readonly ConnectionSettingsHandler m_ProviderSettingsHandler;
        private readonly VirtualConnection m_VirtualConnection;
        private readonly IExcelGenerator m_ExcelGenerator;
        private readonly IDataProvider m_Provider;
        private readonly IDeviceDataFactory m_DeviceDataFactory;
        private readonly IConfigurationManager m_ConfigManager;
        private readonly IExampleSetupProvider m_ExampleSetupProvider;
        /// <summary>
        /// Active logic data. It is replaced only through SetDeviceData so that the invalidated and
        /// changed events are always raised.
        /// </summary>
        private DeviceData m_DeviceData;
        /// <summary>
        /// Set by Connect just before the provider starts connecting. It is cleared when the device
        /// first reports Online, or by Close. While it is set, an Offline report counts as a failed
        /// first connect.
        /// </summary>
        private bool m_InitialConnectPending;
        /// <summary>
        /// True only while Close is running. DeviceControl_ConnectionStateChanged checks it so that
        /// an Offline report caused by the intentional shutdown is ignored.
        /// </summary>
        private bool m_DisconnectPending;
        /// <summary>
        /// Separate data loaded by LoadFileForRestore. RestoreSetup looks up the setup to restore
        /// here, so PrepareRestore must finish loading before RestoreSetup is called.
        /// </summary>
        private DeviceData m_DeviceDataForRestore;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.
        /// </summary>
        /// <param name="virtualConnection">The virtual connection.</param>
        /// <param name="excelGenerator">The excel generator.</param>
        /// <param name="deviceDataFactory">The device data factory.</param>
        /// <param name="configManager">The configuration manager.</param>
        /// <param name="dataProvider">The data provider.</param>
        /// <param name="exampleSetupProvider">The example setup provider.</param>
        public Connection(VirtualConnection virtualConnection, IExcelGenerator excelGenerator,
                          IDeviceDataFactory deviceDataFactory, IConfigurationManager configManager, IDataProvider dataProvider,
                          IExampleSetupProvider exampleSetupProvider)
        {
            m_VirtualConnection = virtualConnection;
            m_ExcelGenerator = excelGenerator;
            m_DeviceDataFactory = deviceDataFactory;
            m_ConfigManager = configManager;
            m_Provider = dataProvider;
            // The provider's USB list event is forwarded through USBFluxusChanged. Dispose removes
            // this subscription, so the provider does not keep this instance alive after disposal.
            m_Provider.ConnectedUSBDevicesChanged += USBFluxusChanged;

            m_ExampleSetupProvider = exampleSetupProvider;

            // The settings handler reads its parameters from the same configuration manager passed
            // to each DeviceData.
            m_ProviderSettingsHandler = new ConnectionSettingsHandler(configManager);
            SetState(ELogicConnectionState.Idle);
            ConnectionKind = EConnectionKind.None;
            m_InitialConnectPending = false;
            m_DisconnectPending = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the managed path does work here: it unsubscribes from the provider. The active
        /// device and data are not closed, so call Close first if they must be released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Provider.ConnectedUSBDevicesChanged -= USBFluxusChanged;
            }
        }

        #endregion

        #region IDisposable Members

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public ELogicConnectionState ConnectionState
        {
            get;
            private set;
        }

        /// <inheritdoc />
        public EConnectionKind ConnectionKind
        {
            get;
            private set;
        }

        /// <inheritdoc />
        public bool HasActiveDevice
        {
            get { return ActiveDevice != null; }
        }

        /// <inheritdoc />
        public ILogicDeviceControl ActiveDevice
        {
            get;
            private set;
        }

        /// <inheritdoc />
        public bool IsSimulationSupported
        {
            get { return Simulation != null; }
        }

        /// <inheritdoc />
        public ILogicSimulationControl Simulation
        {
            get;
            private set;
        }

        /// <inheritdoc />
        public ILogicDeviceData DeviceData
        {
            get { return m_DeviceData; }
        }

        /// <inheritdoc />
        public bool IsVirtualConnection
        {
            get { return false; }
        }

        /// <inheritdoc />
        public IEnumerable<IUSBDevice> UsbDevices
        {
            get { return m_Provider.USBDevices; }
        }

        /// <inheritdoc />
        public bool Connect(EConnectionKind kind, bool isFluxusX2,
                            Action<DeviceResult, EConnectionState> completedCallback)
        {
            // Closes any earlier session first, so a failed attempt below still leaves the
            // connection Idle with no device and no data.
            Close();

            // Has parameters for desired connection?
            if (m_ProviderSettingsHandler.SetConnectionParameters(kind) == false)
            {
                // No parameters are known for this kind, so nothing is created and the state stays
                // as Close left it.
                return false;
            }

            // Create Device Data
            IDeviceData deviceData = m_DeviceDataFactory.Create();
            // The logic wrapper is created before the device. If CreateDevice returns null, the
            // wrapper is dropped without being installed.
            DeviceData logicDeviceData = new DeviceData(m_VirtualConnection.TheVirtualDeviceData,
                                                        m_ConfigManager, deviceData, kind);

            // Create device device
            IDeviceControl deviceControl =
                m_Provider.CreateDevice(m_ProviderSettingsHandler.CurrentConnectionType, isFluxusX2, deviceData);

            if (deviceControl == null)
            {
                return false;
            }

            // The order matters. The device and kind are set before the data is installed and
            // before ActiveDeviceControlChanged is raised, so listeners see a consistent
            // connection.
            ActiveDevice = new DeviceControl(deviceControl, logicDeviceData, m_ProviderSettingsHandler);
            ConnectionKind = kind;
            SetDeviceData(logicDeviceData);

            if (ActiveDeviceControlChanged != null)
            {
                ActiveDeviceControlChanged(this, new LogicDeviceControlEventArgs(ActiveDevice));
            }

            // The device events are subscribed and the pending flag is set before the provider
            // starts. An Offline report during the first connect is then treated as
            // TransmitterInitialConnectFailed.
            SubscribeActiveDeviceEvents();
            m_InitialConnectPending = true;
            m_Provider.Connect(m_ProviderSettingsHandler.CurrentConnectionSettings,
                               completedCallback);

            // True only means the attempt has started. The outcome reaches the caller through
            // completedCallback.
            return true;
        }

        /// <inheritdoc />
        public int LoadFile(string fileName, Action<ELoadDeviceDataResult> finishedCallback)
        {
            Close();

            // Support SFX files
            string tempFile;
            // The check is a plain, case-sensitive EndsWith, so "data.XLS" is not treated as a
            // workbook. If extraction succeeds, the extracted file path is loaded instead of the
            // workbook.
            if (fileName.EndsWith(".xls") && m_ExcelGenerator.ExtractFluxusFileFromWorkbook(fileName, out tempFile))
            {
                fileName = tempFile;
            }

            // Create Device Data
            IDeviceData deviceData = m_DeviceDataFactory.Create();
            DeviceData logicDeviceData = new DeviceData(m_VirtualConnection.TheVirtualDeviceData,
                                                        m_ConfigManager, deviceData, EConnectionKind.None)
            {
                FileName = fileName
            };

            // FileLoading is set before the data is installed, so listeners that react to
            // DeviceDataChanged already see the loading state.
            SetState(ELogicConnectionState.FileLoading);
            SetDeviceData(logicDeviceData);

            // This runs when the provider finishes. Only UnknownFailure returns the connection to
            // Idle. Every other result, including other failure values, leaves it FileActive, and
            // the caller's callback always runs before the state changes.
            Action<ELoadDeviceDataResult> completed = delegate(ELoadDeviceDataResult result)
            {
                finishedCallback(result);
                SetState(result == ELoadDeviceDataResult.UnknownFailure ? ELogicConnectionState.Idle : ELogicConnectionState.FileActive);
            };

            int resultCode = m_Provider.LoadFile(fileName, deviceData, completed);
            // A result code of -1 means the load could not start. The new data is removed again
            // and the connection returns to Idle, and the -1 is passed on to the caller.
            if (resultCode == -1)
            {
                SetDeviceData(null);
                SetState(ELogicConnectionState.Idle);
            }
            else
            {
                s_Log.LogInformation(string.Format("File {0} successfully loaded.", fileName));
            }

            return resultCode;
        }

        /// <inheritdoc />
        public void LoadStandardExampleSetup(ISetupInformation exampleSetup)
        {
            // Unlike LoadFile, this fills the data synchronously, so FileLoading and FileActive
            // are set within this one call.
            Close();

            // Create Device Data
            IDeviceData deviceData = m_DeviceDataFactory.Create();
            DeviceData logicDeviceData = new DeviceData(m_VirtualConnection.TheVirtualDeviceData,
                                                        m_ConfigManager, deviceData, EConnectionKind.None);

            SetState(ELogicConnectionState.FileLoading);
            SetDeviceData(logicDeviceData);

            // Fill example data into device data
            m_ExampleSetupProvider.SetCurrentSetupFromInfo(deviceData, exampleSetup);
            deviceData.DataSets.Count();

            // The state is set to FileActive after SetCurrentSetupFromInfo returns, with no check
            // of its outcome.
            SetState(ELogicConnectionState.FileActive);
        }

        /// <inheritdoc />
        public void PrepareRestore(string fileName, Action<bool> setupReadCallback,
            Action<string, ELoadDeviceDataResult, ILogicDeviceData> loadFinishedCallback)
        {
            // Is device connected, active or "offline" (after *.fit? load, e. g.)
            if (ConnectionKind == EConnectionKind.None || m_DeviceData == null)
            {
                // There is no device connection or no data, so nothing can be read. The caller
                // gets false and loadFinishedCallback is never called.
                setupReadCallback(false);
                return;
            }

            // Can setup be read as-is? (i. e. connected, but not = live!)
            if (m_DeviceData.CurrentSetup != null)
            {
                // The setup is already present, so the file is loaded at once. In this branch
                // setupReadCallback is not called at all.
                LoadFileForRestore(fileName, loadFinishedCallback);
                return;
            }

            // Try to read the setup from device?
            if (HasActiveDevice == false || ActiveDevice.IsReadCurrentSetupSupported == false)
            {
                // The setup cannot be read from the device either, so the caller gets false.
                setupReadCallback(false);
                return;
            }

            // Read current setup 
            Action<DeviceResult> deviceCallback = delegate(DeviceResult deviceResult)
            {
                bool success = deviceResult == DeviceResult.Success;
                setupReadCallback(success);
                if (success == false)
                {
                    return;
                }

                LoadFileForRestore(fileName, loadFinishedCallback);
            };

            ActiveDevice.ReadCurrentSetup(deviceCallback);
        }

        /// <inheritdoc />
        public bool RestoreSetup(ILogicDataSet dataSet, Func<RestoreConflicts, ERestoreConflictResolution> conflictCallback)
        {
            // There is no active data to restore into.
            if (m_DeviceData == null)
            {
                return false;
            }

            // Check for conflicts
            ILogicSetup activeSetup = m_DeviceData.CurrentSetup.LogicSetup;
            ILogicSetup restoredSetup = dataSet.LogicSetup;

            // The setup is taken from the restore data loaded by PrepareRestore, not from the
            // active data.
            ISetup setup = m_DeviceDataForRestore.GetSetup(dataSet);
            if (setup == null)
            {
                s_Log.LogWarning("RestoreSetup - DataSet Setup not found");
                return false;
            }

            // The checker compares the active logic setup with the one stored in the chosen data
            // set.
            RestoreConflictChecker checker = new RestoreConflictChecker(activeSetup, restoredSetup);
            RestoreConflicts conflicts = checker.GetConflicts();

            // OK when no conflicts 
            if (!conflicts.Conflicts.Any())
            {
                // With no conflicts, the setup is restored directly without asking the caller.
                return m_DeviceData.RestoreSetup(setup);
            }

            // Check what user wants to do
            ERestoreConflictResolution resolution = conflictCallback(conflicts);
            // The caller decides how to handle the conflicts. AbortRestore stops here,
            // PartialRestore first lets the checker resolve the conflicts, and any other answer
            // restores the full setup.
            if (resolution == ERestoreConflictResolution.AbortRestore)
            {
                return false;
            }

            if (resolution == ERestoreConflictResolution.PartialRestore)
            {
                checker.ResolveConflicts();
            }

            return m_DeviceData.RestoreSetup(setup);
        }

        /// <inheritdoc />
        public void Close()
        {
            // Try several Connect's in row
            m_InitialConnectPending = false;
            // Both flags are set before anything is torn down. Clearing the initial flag stops the
            // Offline handler from calling Close again from inside Close, and the disconnect flag
            // makes it ignore Offline reports caused here.
            m_DisconnectPending = true;

            // The device events are removed while ActiveDevice still points to the old device.
            // After the next line they could no longer be removed.
            UnsubscribeActiveDeviceEvents();
            ActiveDevice = null;
            Simulation = null;
            // The provider is closed even if no device or file was active.
            m_Provider.Close();

            if (m_DeviceData != null)
            {
                // The selection is cleared before the data sets are deleted. The loop works on a
                // ToArray snapshot, because DeleteDataSet changes the collection it iterates.
                m_DeviceData.Selection.ClearSelection(false);
                foreach (ILogicDataSet dataSet in m_DeviceData.DataSets.ToArray())
                {
                    m_DeviceData.DeleteDataSet(dataSet);
                }

                // This raises DeviceDataInvalidated with the old data and then DeviceDataChanged
                // with null.
                SetDeviceData(null);
            }

            ConnectionKind = EConnectionKind.None;
            m_ProviderSettingsHandler.Reset();
            SetState(ELogicConnectionState.Idle);
            // The flag is cleared only after the state has returned to Idle, so Offline reports
            // during the whole teardown are ignored.
            m_DisconnectPending = false;
        }

        /// <inheritdoc />
        public event EventHandler<LogicConnectionStateEventArgs> ConnectionStateChanged;

        /// <inheritdoc />
        public event EventHandler<LogicDeviceControlEventArgs> ActiveDeviceControlChanged;

        /// <inheritdoc />
        public event EventHandler<LogicDeviceDataEventArgs> DeviceDataChanged;

        /// <inheritdoc />
        public event EventHandler<LogicDeviceDataEventArgs> DeviceDataInvalidated;

        /// <inheritdoc />
        public event EventHandler ConnectedUSBFluxusDevicesChanged;

        /// <summary>
        /// Gives other classes in the same assembly access to the handler that Connect fills.
        /// </summary>
        internal ConnectionSettingsHandler ConnectionSettingsHandler
        {
            get { return m_ProviderSettingsHandler; }
        }

        #endregion

        #region Event Handling

        private void USBFluxusChanged(object sender, EventArgs args)
        {
            // Distribute connected USB device list changes
            if (ConnectedUSBFluxusDevicesChanged == null)
            {
                return;
            }

            // The provider's sender is passed on unchanged, while the event arguments are replaced
            // with EventArgs.Empty.
            ConnectedUSBFluxusDevicesChanged(sender, EventArgs.Empty);
        }

        #endregion

        #region Private Methods

        #region General

        private void SubscribeActiveDeviceEvents()
        {
            if (ActiveDevice == null)
            {
                return;
            }

            // Any earlier handlers are removed first. C# events accept duplicate handlers, so
            // calling this twice would otherwise make each device event fire its handler twice.
            UnsubscribeActiveDeviceEvents();

            ActiveDevice.ConnectionStateChanged += DeviceControl_ConnectionStateChanged;
            ActiveDevice.MonitoringChanged += DeviceControl_MonitoringChanged;
            ActiveDevice.BusyStateChanged += DeviceControl_BusyStateChanged;
        }

        private void UnsubscribeActiveDeviceEvents()
        {
            if (ActiveDevice == null)
            {
                return;
            }

            ActiveDevice.ConnectionStateChanged -= DeviceControl_ConnectionStateChanged;
            ActiveDevice.MonitoringChanged -= DeviceControl_MonitoringChanged;
            ActiveDevice.BusyStateChanged -= DeviceControl_BusyStateChanged;
        }

        #endregion

        #region Simulation Control Event Handling

        /// <summary>
        /// Maps the simulation state of the active data set onto the file simulation states.
        /// </summary>
        private void SimulationControl_SimulationStateChanged(object sender, SimulationStateEventArgs args)
        {
            switch (args.SimulationState)
            {
                case ESimulationState.Paused:
                    // A pause marks the selected data set as live in Simulation mode.
                    if (m_DeviceData.Selection.DataSet != null)
                    {
                        ((DataSetSelection)m_DeviceData.Selection.DataSet.Selection).SetIsLive(EDataSetLiveState.Simulation);
                    }

                    SetState(ELogicConnectionState.FileSimulationPaused);
                    break;

                case ESimulationState.Running:
                    SetState(ELogicConnectionState.FileSimulationRunning);
                    break;

                case ESimulationState.Stopped:
                    // A stop resets the selected set's time range and clears any live marking
                    // before returning to FileActive.
                    if (m_DeviceData.Selection.DataSet != null)
                    {
                        ((DataSet)m_DeviceData.Selection.DataSet).ResetTimeRange();
                    }

                    StopLiveDataSet();
                    SetState(ELogicConnectionState.FileActive);
                    break;
            }
        }

        #endregion

        #region Device Control Event Handling

        private void DeviceControl_ConnectionStateChanged(object sender, ConnectionStateEventArgs args)
        {
            switch (args.ConnectionState)
            {
                // Offline has three meanings. During the first connect it is a failure, and the
                // connection is closed after the failure state is reported. During Close it is
                // ignored. Otherwise it is a dropped link and is shown as TransmitterConnecting.
                case EConnectionState.Offline:
                    // Manual cancel of unfinished initial Connect()?
                    if (m_InitialConnectPending)
                    {
                        SetState(ELogicConnectionState.TransmitterInitialConnectFailed);
                        Close();
                        return;
                    }

                    // Have we disconnected intentionally or caused by an error?
                    if (m_DisconnectPending)
                    {
                        return;
                    }

                    // An unexpected Offline is shown as reconnecting, not Idle.
                    SetState(ELogicConnectionState.TransmitterConnecting);
                    break;

                case EConnectionState.Connecting:
                    SetState(ELogicConnectionState.TransmitterConnecting);
                    break;

                case EConnectionState.DownloadingDataSets:
                    SetState(ELogicConnectionState.TransmitterBusy);
                    break;

                case EConnectionState.Online:
                    // The first Online report ends the initial-connect phase, so later Offline
                    // reports are treated as a dropped link.
                    if (m_InitialConnectPending)
                    {
                        m_InitialConnectPending = false;
                    }

                    SetState(ELogicConnectionState.TransmitterIdle);
                    break;
            }
        }

        private void DeviceControl_MonitoringChanged(object sender, MonitoringChangedEventArgs args)
        {
            switch (args.Mode)
            {
                // This needs at least one data set, because Last() throws
                // InvalidOperationException on an empty sequence.
                case MonitoringMode.Running:
                    // Mark last data set as live if the now active one is not already (because of the Restore operation)
                    if (m_DeviceData.Selection.DataSet != m_DeviceData.DataSets.Last())
                    {
                        ((DataSetSelection)m_DeviceData.DataSets.Last().Selection).SetIsLive(EDataSetLiveState.Monitoring);
                        // The last set is marked live and active only if it is not already the
                        // selected one, for example when a restore has already selected it.
                        m_DeviceData.DataSets.Last().Selection.IsActive = true;
                    }

                    SetState(ELogicConnectionState.TransmitterMonitorRunning);
                    break;

                case MonitoringMode.Starting:
                    SetState(ELogicConnectionState.TransmitterMonitorStarting);
                    break;

                case MonitoringMode.Stopped:
                    // The live marking is cleared before the state returns to TransmitterIdle.
                    StopLiveDataSet();
                    SetState(ELogicConnectionState.TransmitterIdle);
                    break;
            }
        }

        private void DeviceControl_BusyStateChanged(object sender, BusyStateEventArgs args)
        {
            // Busy-Handling Monitoring only!
            if (ActiveDevice.ConnectionState != EConnectionState.Online
                || ActiveDevice.MonitoringMode != MonitoringMode.Stopped)
            {
                return;
            }

            switch (args.BusyState)
            {
                case BusyState.Idle:
                    SetState(ELogicConnectionState.TransmitterIdle);
                    break;

                case BusyState.Busy:
                    SetState(ELogicConnectionState.TransmitterBusy);
                    break;
            }
        }

        #endregion

        private void StopLiveDataSet()
        {
            // Only the first data set with a live state is reset. Any other live sets keep their
            // marking.
            ILogicDataSet liveSet = m_DeviceData.DataSets.FirstOrDefault(set => set.Selection.LiveState != EDataSetLiveState.None);
            if (liveSet == null)
            {
                return;
            }

            ((DataSetSelection)liveSet.Selection).SetIsLive(EDataSetLiveState.None);
        }

        private void SetState(ELogicConnectionState state)
        {
            // Setting the same state again does nothing, so repeated device reports do not raise
            // duplicate ConnectionStateChanged events.
            if (ConnectionState == state)
            {
                return;
            }

            // The property is updated before the event, so handlers that read ConnectionState see
            // the new value.
            ConnectionState = state;

            if (ConnectionStateChanged == null)
            {
                return;
            }

            ConnectionStateChanged(this, new LogicConnectionStateEventArgs(ConnectionState));
        }

        private void SetDeviceData(DeviceData deviceData)
        {
            // Listeners are told about the outgoing data while m_DeviceData still refers to it,
            // and before the new data is installed.
            if (DeviceDataInvalidated != null)
            {
                DeviceDataInvalidated(this, new LogicDeviceDataEventArgs(m_DeviceData));
            }
            m_DeviceData = deviceData;
            if (deviceData != null)
            {
                // The selection events of the new data drive the simulation setup in the two
                // handlers below.
                deviceData.TheSelection.ActiveDataSetToBeChangedOrDeleted += ActiveDataSetToBeChangedOrDeleted;
                deviceData.TheSelection.ActiveDataSetChanged += ActiveDataSetChanged;
            }

            if (DeviceDataChanged == null)
            {
                return;
            }

            DeviceDataChanged(this, new LogicDeviceDataEventArgs(DeviceData));
        }

        /// <summary>
        /// When the selected data set is about to change or be deleted, any existing simulation is
        /// dropped and the provider's simulation is reset with null.
        /// </summary>
        private void ActiveDataSetToBeChangedOrDeleted(object sender, LogicDataSetEventArgs args)
        {
            if (IsSimulationSupported)
            {
                Simulation = null;
                m_Provider.InitializeSimulation(null);
            }
        }

        private void ActiveDataSetChanged(object sender, LogicDataSetEventArgs args)
        {
            // The selection was cleared, so no simulation is created.
            if (args.DataSet == null)
            {
                return;
            }

            // Finds the provider-level data set behind the logic data set. A set unknown to the
            // current data gets no simulation.
            IDataSet dataSet = m_DeviceData.GetDataSet(args.DataSet);

            if (dataSet == null)
            {
                return;
            }

            // The old simulation is cleared before the new one is set up, so if the provider
            // returns null, IsSimulationSupported becomes false.
            Simulation = null;

            // Initialize Simulation
            ISimulationControl simulation = m_Provider.InitializeSimulation(dataSet);
            if (simulation == null)
            {
                return;
            }

            Simulation = new SimulationControl(simulation, m_DeviceData);
            // Pause, run and stop changes of the new simulation are routed into
            // SimulationControl_SimulationStateChanged.
            Simulation.SimulationStateChanged += SimulationControl_SimulationStateChanged;
        }

        #region Restore

        /// <summary>
        /// Loads the backup into separate data, with no virtual device, flagged as restore data, so
        /// the active m_DeviceData is left untouched.
        /// </summary>
        private void LoadFileForRestore(string fileName,
                                        Action<string, ELoadDeviceDataResult, ILogicDeviceData> loadFinishedCallback)
        {
            IDeviceData deviceData = m_DeviceDataFactory.Create();
            deviceData.IsDeviceDataForRestore = true;
            m_DeviceDataForRestore = new DeviceData(null, m_ConfigManager, deviceData, EConnectionKind.None);

            // The connection shows TransmitterLoadingRestoreFile until the load ends, and both
            // outcomes return it to TransmitterIdle.
            SetState(ELogicConnectionState.TransmitterLoadingRestoreFile);

            Action<ELoadDeviceDataResult> loadFinishedDelegate = delegate(ELoadDeviceDataResult result)
            {
                // On completion the caller receives the file name, the result and the restore
                // data, whatever the result value is.
                loadFinishedCallback(fileName, result, m_DeviceDataForRestore);
                SetState(ELogicConnectionState.TransmitterIdle);
            };

            int loadResult = deviceData.LoadAsync(fileName, loadFinishedDelegate);
            // A result of -1 means the load did not start, so the caller gets UnknownFailure with
            // null data.
            if (loadResult == -1)
            {
                loadFinishedCallback(fileName, ELoadDeviceDataResult.UnknownFailure, null);
                SetState(ELogicConnectionState.TransmitterIdle);
            }
        }

        #endregion

        #endregion
    }
}
