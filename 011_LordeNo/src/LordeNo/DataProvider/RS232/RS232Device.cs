namespace LordeNo.DataProvider.RS232
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using GardeVik.Tools.TraceLog;

    using LordeNo.Contracts.DataProvider;
    using LordeNo.Contracts.DataProvider.ConnectionSettings;
    using LordeNo.Contracts.DataSource;
    using LordeNo.DataProvider.Contracts;
    using LordeNo.DataSource.Common;

    /// <summary>The rs 232 device.</summary>
    /// <remarks> The API call order is validated by the manager. So devices can rely on the correct API call order.</remarks>
    public class RS232Device : IDevice
    {
        /// <summary>The s log.</summary>
        private static readonly Source s_Log = new Source("DataProvider.RS232.RS232Device");

        /// <summary>The update time in milliseconds.</summary>
        private const int ScanRateInMilliseconds = 1000;

        /// <summary>
        /// Passed to the importer on every download. Connect sets it only for COM and Bluetooth
        /// settings; the TCP branch leaves it unchanged.
        /// </summary>
        private bool m_BluetoothFriendly;

        /// <summary>The connect task.</summary>
        private Task m_connectTask;

        /// <summary>The m_ sink.</summary>
        private IDeviceSink m_Sink;

        /// <summary>The m_ device data.</summary>
        private IDeviceData m_DeviceData;

        /// <summary>The m_ connection params.</summary>
        private IConnectionSettings m_ConnectionParams;

        /// <summary>The m_ transport.</summary>
        private ITransport m_Transport;

        /// <summary>The V25 scanner used for reception of live data records.</summary>
        private LiveScan m_Scanner;

        /// <summary>Initializes a new instance of the <see cref="RS232Device"/> class.</summary>
        /// <param name="kind">Kind of LX330.</param>
        public RS232Device(EFluxusConnectionKind kind)
        {
            // The supported flags depend only on this kind. Rs232 and Tcp enable the three reads,
            // and every other kind leaves all reads off, in which case the Read methods return
            // without calling their callback.
            ResetSupported(kind);
            // The object starts idle. MeasureMode is never changed after this, since measurement
            // control always throws.
            ConnectionState = EConnectionState.Offline;
            MonitoringMode = MonitoringMode.Stopped;
            MeasureMode = MeasureMode.Stopped;
        }

        #region Implementation of IDevice

        /// <summary>Binds with an event sink that is interested in notification from the device.</summary>
        /// <param name="sink">The object instance that wants to receive events fired by the device.</param>
        public void Bind(IDeviceSink sink)
        {
            // ignore thread conflicts here as this is set during setup.
            m_Sink = sink;
        }

        /// <summary>Unbinds an event sink from the device.</summary>
        public void Unbind()
        {
            // ignore thread conflicts here as this is set during setup.
            m_Sink = null;
        }

        /// <summary>Organizes the connection with the LX330.</summary>
        /// <param name="deviceData">An IDeviceData reference that the LX330 data is stored to.</param>
        /// <param name="connectionSettings">The connection parameters.</param>
        /// <param name="completed">The successfully completed.</param>
        public void Connect(IDeviceData deviceData, IConnectionSettings connectionSettings, Action<DeviceResult, EConnectionState> completed)
        {
            // Later reads and monitoring use these fields rather than parameters, and
            // ReadViaDLLAsync writes its metadata through m_DeviceData.
            m_DeviceData = deviceData;
            m_ConnectionParams = connectionSettings;

            // Listeners see Connecting before the transport exists. The final state comes
            // from TryConnectAsync on a worker thread.
            SetConnectionState(EConnectionState.Connecting);

            // update configuration and create transport
            if (m_ConnectionParams is IV25ComSettings)
            {
                IV25ComSettings comsettings = (IV25ComSettings)m_ConnectionParams;
                m_Transport = new SerialTransport(comsettings.ComConfig, null);
                m_BluetoothFriendly = false;
            }
            else if (m_ConnectionParams is IV25BluetoothSettings)
            {
                IV25BluetoothSettings btsettings = (IV25BluetoothSettings)m_ConnectionParams;
                m_Transport = new SerialTransport(btsettings.ComConfig, null);
                m_BluetoothFriendly = true;
            }
            else
            {
                // Settings that are neither COM nor Bluetooth are cast to TCP settings, so any
                // other type throws InvalidCastException here, after Connecting was already
                // reported.
                IV25TcpSettings tcpsettings = (IV25TcpSettings)m_ConnectionParams;
                m_Transport = new TCPTransport(tcpsettings.TcpConfig);
            }

            // Try to open the connection in order to check if the settings are correct
            m_connectTask = Task.Run(() => TryConnectAsync());

            // Notify listeners
            if (completed != null)
            {
                // Invoked at once with Success and the current state, normally Connecting.
                // Whether the port actually opens arrives later through the sink's
                // ConnectionStateChanged.
                completed(DeviceResult.Success, ConnectionState);
            }
        }

        /// <summary>Terminates the connection with the LX330.
        ///     <remarks>If monitoring is active, it is stopped.</remarks></summary>
        public void Disconnect()
        {
            // Waits up to 5 s for a pending open check, so its final state change normally lands
            // before Offline and it does not use a disposed transport. After the timeout, the
            // disconnect continues regardless.
            if (m_connectTask != null && !m_connectTask.IsCompleted)
            {
                m_connectTask.Wait(TimeSpan.FromSeconds(5));
            }

            // check if streaming mode is active
            if (MonitoringMode != MonitoringMode.Stopped)
            {
                // StopMonitoring rethrows scanner failures, so an exception here leaves the
                // connection state and transport as they were.
                StopMonitoring();
            }

            // The state is reported before the transport is disposed.
            SetConnectionState(EConnectionState.Offline);

            if (m_Transport != null)
            {
                m_Transport.Dispose();
                m_Transport = null;
            }
        }

        /// <summary>Reads the current setup of the LX330 and stores it in the associated <see cref="IDeviceData" /> object.</summary>
        /// <param name="completed">The action.</param>
        public void ReadCurrentSetup(Action<DeviceResult> completed)
        {
            // An unsupported read returns without invoking completed, so callers must check the
            // matching Is...Supported flag rather than wait for the callback.
            if (!IsReadCurrentSetupSupported)
            {
                return;
            }

            // start async reception of current setup
            ReadViaDLL(m_DeviceData, completed, false, false);
        }

        /// <summary>The read snaps.</summary>
        /// <param name="completed">The action.</param>
        public void ReadSnaps(Action<DeviceResult> completed)
        {
            if (!IsReadSnapsSupported)
            {
                return;
            }

            // start async reception of snaps
            ReadViaDLL(m_DeviceData, completed, true, false);
        }

        /// <summary>Reads the logger data from the LX330.</summary>
        /// <param name="completed">The action.</param>
        public void ReadLogger(Action<DeviceResult> completed)
        {
            if (!IsReadLoggerSupported)
            {
                return;
            }

            // start async reception of logger data
            ReadViaDLL(m_DeviceData, completed, true, true);
        }

        /// <summary>Starts streaming on V.24, USB or Bluetooth  connection of the LX330.</summary>
        /// <param name="completed">[None]</param>
        public void StartMonitoring(Action<DeviceResult, MonitoringMode> completed)
        {
            // Each start gets a new scanner over the shared transport. Its Statistics object stays
            // exposed until StopMonitoring clears it.
            m_Scanner = new LiveScan(m_Transport);
            MonitoringStatistics = m_Scanner.Statistics;
            // Starting is reported before the worker runs; Running or Stopped follows from
            // StartMonitoringAsync. The thread is a background thread, so a running scan does not
            // keep the process alive.
            SetMonitoringState(MonitoringMode.Starting);
            new Thread(() => StartMonitoringAsync(completed)) { IsBackground = true }.Start();
        }

        /// <summary>Stops streaming on V.24, USB or Bluetooth connection of the LX330.</summary>
        public void StopMonitoring()
        {
            // This needs m_Scanner to be set, which Disconnect relies on by calling here only
            // while the mode is not Stopped. If Stop throws, the exception is logged and
            // rethrown and MonitoringStatistics stays set, but the finally still drops the scanner
            // and reports Stopped.
            try
            {
                m_Scanner.Stop();
                MonitoringStatistics = null;
            }
            catch (Exception ex)
            {
                s_Log.LogError("StopMonitoringAsync - Failed with exception: " + ex);
                throw;
            }
            finally
            {
                // release instance
                m_Scanner = null;

                // set mode
                SetMonitoringState(MonitoringMode.Stopped);
            }
        }

        /// <summary>Currently not supported by RS232 device!</summary>
        public void WriteCurrentSetup(Action<DeviceResult> completed)
        {
            // Always throws. IsWriteCurrentSetupSupported is never set true, so callers that
            // honour the flag never get here.
            throw new NotImplementedException();
        }

        /// <summary>Currently not supported by RS232 device!</summary>
        public void SetDeviceTime(DateTime deviceTime, Action<DeviceResult> completed)
        {
            throw new NotImplementedException();
        }

        /// <summary>Currently not supported by RS232 device!</summary>
        public void GetDeviceTime(Action<DeviceResult, DateTime> completed)
        {
            throw new NotImplementedException();
        }

        /// <summary>Currently not supported by RS232 device!</summary>
        /// <param name="completed">[None]</param>
        public void GetLoggerInfo(Action<DeviceResult, ILoggerInfos> completed)
        {
            throw new NotImplementedException();
        }

        /// <summary>Currently not supported by RS232 device!</summary>
        /// <param name="completed">[None]</param>
        public void StartMeasure(StartMeasurementCompletedDelegate completed)
        {
            // IsMeasureControlSupported stays false for every kind, so this is not offered.
            throw new NotImplementedException();
        }

        /// <summary>Currently not supported by RS232 device!</summary>
        /// <param name="completed">[None]</param>
        public void StopMeasure(Action<DeviceResult> completed)
        {
            throw new NotImplementedException();
        }

        /// <summary>The send command.</summary>
        /// <param name="command">The command to execute.</param>
        /// <param name="commandParameters">Parameters for the command execution.</param>
        /// <param name="commandCompleted">The action that should be called as soon as the command is completed.</param>
        public void SendCommand(DeviceCommand command, CommandParameters commandParameters, Action<DeviceResult> commandCompleted)
        {
            throw new NotImplementedException();
        }

        /// <summary>Cancels a pending command.</summary>
        public void Cancel()
        {
            throw new NotImplementedException();
        }

        /// <summary>Gets information of the protection state of the device and support querying the Password.</summary>
        public IProgramProtection ProgramProtection { get { return null; } }

        /// <summary>Gets  or sets a value indicating whether device configuration is allowed if device is write-protected.</summary>
        public bool AllowDeviceConfigurationIfProtected { get; set; }

        /// <summary>Gets a value indicating whether device supports "ReadCurrentSetup".</summary>
        public bool IsReadCurrentSetupSupported { get; private set; }

        /// <summary>Gets a value indicating whether device supports "WriteCurrentSetup".</summary>
        public bool IsWriteCurrentSetupSupported { get; private set; }

        /// <summary>Gets a value indicating whether device supports "ReadSnaps".</summary>
        public bool IsReadSnapsSupported { get; private set; }

        /// <summary>Gets a value indicating whether device supports "ReadLogger".</summary>
        public bool IsReadLoggerSupported { get; private set; }

        /// <summary>Gets a value indicating whether device supports "Cancel".</summary>
        public bool IsCancelSupported
        {
            get
            {
                // cancel is not supported by the LX330
                return false;
            }
        }

        /// <summary>Gets a value indicating whether device supports "Measure small capacity" and "Measure large capacity".</summary>
        public bool IsMeasureControlSupported { get; private set; }

        /// <summary>Return the sequence of commands supported by this device. The sequence contains only supported commands!</summary>
        public IEnumerable<DeviceCommand> SupportedCommands
        {
            get
            {
                // RS232 devices does not support custom commands.

                return new List<DeviceCommand>();
            }
        }

        /// <summary>Gets the device's connection state.</summary>
        public EConnectionState ConnectionState { get; private set; }

        /// <summary>Gets the monitoring mode of the device.</summary>
        public MonitoringMode MonitoringMode { get; private set; }

        /// <summary>Gets the measure mode of the device.</summary>
        public MeasureMode MeasureMode { get; private set; }

        /// <summary>Gets measure infos of current measurement cycle.</summary>
        public IMeasureInfos MeasureInfos
        {
            get
            {
                return null;
            }
        }

        /// <summary>Gets a reference to statistical data of current monitoring cycle.</summary>
        public IMonitoringStatistics MonitoringStatistics { get; private set; }

        #endregion

        /// <summary>Resets the supported operations according to the connection kind.</summary>
        /// <param name="kind">The connection kind.</param>
        private void ResetSupported(EFluxusConnectionKind kind)
        {
            // Clears everything first so only the kinds listed below gain read support. Write and
            // measure control are never enabled.
            IsReadCurrentSetupSupported = false;
            IsWriteCurrentSetupSupported = false;
            IsReadSnapsSupported = false;
            IsReadLoggerSupported = false;
            IsMeasureControlSupported = false;

            // Connect type RS232 or TCP
            if (kind == EFluxusConnectionKind.V25_TCP || kind == EFluxusConnectionKind.V25_COM)
            {
                IsReadCurrentSetupSupported = true;
                IsReadSnapsSupported = true;
                IsReadLoggerSupported = true;
            }
        }

        /// <summary>The set connection status.</summary>
        /// <param name="newState">The new state.</param>
        private void SetConnectionState(EConnectionState newState)
        {
            // The property is set before notifying, so a sink reading ConnectionState inside the
            // callback sees the new value. The sink runs on the caller's thread, which may be the
            // connect worker.
            ConnectionState = newState;

            if (m_Sink == null)
            {
                return;
            }

            m_Sink.ConnectionStateChanged(this, ConnectionState);
        }

        /// <summary>The set monitoring state.</summary>
        /// <param name="newMode">The new mode.</param>
        private void SetMonitoringState(MonitoringMode newMode)
        {
            // Set before notifying, as for the connection state. The reason passed is always None.
            MonitoringMode = newMode;

            if (m_Sink == null)
            {
                return;
            }

            m_Sink.MonitoringChanged(this, MonitoringMode, MonitoringChangedReason.Intended);
        }

        /// <summary>Signals a process progress.</summary>
        /// <param name="kind">The kind of process.</param>
        /// <param name="perMille">The percentage of progress multiplied by 10 (for more precision).</param>
        private void ReportProgress(ProgressKind kind, int perMille)
        {
            // Without a bound sink, progress is dropped silently.
            if (m_Sink == null)
            {
                return;
            }

            m_Sink.ReportProgress(this, kind, perMille);
        }

        /// <summary>Completes a process with results.</summary>
        /// <param name="completed">The method to call when processed has completed.</param>
        /// <param name="result">The result to be notified alonf with.</param>
        private void ReportCompleted(Action<DeviceResult> completed, DeviceResult result)
        {
            // The callback comes first, then ActivityCompleted at 1000 per mille, i.e. 100.0 %.
            if (completed != null)
            {
                completed(result);
            }

            ReportProgress(ProgressKind.ActivityCompleted, 1000);
        }

        /// <summary>Starts a data reception.</summary>
        /// <param name="deviceData">An IDeviceData reference that the LX330 data is stored to.</param>
        /// <param name="completed">The action.</param>
        /// <param name="receiveSnaps">Wether snapshot data (former audit trail) should be received.</param>
        /// <param name="receiveLoggerData">Wether logger data should be received.</param>
        private void ReadViaDLL(IDeviceData deviceData, Action<DeviceResult> completed, bool receiveSnaps, bool receiveLoggerData)
        {
            // A foreground thread, so a running download keeps the process alive until it ends.
            // The call returns after reporting ActivityStarted at 100 per mille, i.e. 10.0 %.
            Thread receiveThread = new Thread(() => ReadViaDLLAsync(deviceData, completed, receiveSnaps, receiveLoggerData));
            receiveThread.Start();
            ReportProgress(ProgressKind.ActivityStarted, 100);
        }

        /// <summary>
        /// Only COM and Bluetooth settings carry a COM config. TCP settings yield null, and
        /// ReadViaDLLAsync then completes with Failure, so downloads need a serial port.
        /// </summary>
        private static IFluxusComConfig GetComConfig(IConnectionSettings settings)
        {
            {
                IV25ComSettings settings25 = settings as IV25ComSettings;
                if (settings25 != null)
                {
                    return settings25.ComConfig;
                }
            }
            {
                IV25BluetoothSettings settingsBluetooth = settings as IV25BluetoothSettings;
                if (settingsBluetooth != null)
                {
                    return settingsBluetooth.ComConfig;
                }
            }
            return null;
        }

        /// <summary>Receives data from the device via the DLL by using the corresponding commands.</summary>
        /// <param name="deviceData">An IDeviceData reference that the LX330 data is stored to.</param>
        /// <param name="completed">The action.</param>
        /// <param name="receiveSnaps">Wether snapshot data (former audit trail) should be received.</param>
        /// <param name="receiveLoggerData">Wether logger data should be received.</param>
        private void ReadViaDLLAsync(IDeviceData deviceData, Action<DeviceResult> completed, bool receiveSnaps, bool receiveLoggerData)
        {
            // A unique name in the user temp folder. It is deleted in the finally whatever the
            // outcome.
            string file = GetTempFile("flx");

            try
            {
                // The download goes through ArmFluxImporter with the port name and mapped line
                // settings, not through m_Transport.
                IFluxusComConfig comConfig = GetComConfig(m_ConnectionParams);
                if (comConfig == null)
                {
                    ReportCompleted(completed, DeviceResult.Failure);
                    return;
                }

                // Converts the System.IO.Ports settings that SerialTransport also uses into the
                // importer's own enums.
                EBaudrate baudrate = ArmFluxImporter.MapBaudRate(comConfig.Baudrate);
                EParity parity = ArmFluxImporter.MapParity(comConfig.Parity);
                EStopBits stopbits = ArmFluxImporter.MapStopbits(comConfig.StopBits);

                bool success = ArmFluxImporter.ReceiveFluxDataFile(
                    file,
                    comConfig.Port,
                    receiveSnaps,
                    receiveLoggerData,
                    baudrate,
                    parity,
                    stopbits,
                    m_BluetoothFriendly);

                if (!success)
                {
                    ReportCompleted(completed, DeviceResult.Failure);
                    return;
                }

                // Logger reads also pass receiveSnaps true to the importer. The branch order picks
                // the store: logger first, then snaps, then current setup.
                if (receiveLoggerData)
                {
                    success = deviceData.Set(file);
                }
                else if (receiveSnaps)
                {
                    success = deviceData.SetSignalSnaps(file);
                }
                else
                {
                    success = deviceData.SetCurrentSetup(file);
                }

                // Reception metadata is written only after storing succeeded. GetConnectionType
                // throws for unknown settings types, and the catch below then reports Failure
                // although the data is already stored.
                if (success)
                {
                    // update the connection type..
                    m_DeviceData.CurrentSetup.UpdateConnectionTypeOnReception(GetConnectionType());

                    // update device reception time..
                    m_DeviceData.CurrentSetup.UpdateHostTimeOnReception(DateTime.Now);

                    ReportCompleted(completed, DeviceResult.Success);
                }
                else
                {
                    ReportCompleted(completed, DeviceResult.Failure);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the sink, ends as Failure through the
                // same callback.
                s_Log.LogError("ReadAsync - Failed with exception: " + ex);
                ReportCompleted(completed, DeviceResult.Failure);
            }
            finally
            {
                DeleteTempFile(file);
            }
        }

        /// <summary>Checks if the specified port is valid by opening it.</summary>
        private void TryConnectAsync()
        {
            // CHECK if we can open the specified port successfully..
            try
            {
                // try to open the port
                m_Transport.Open();

                // Close port if it could be opened.. We open it later on demand..
                m_Transport.Close();

                // Update state to trigger any listeners..
                SetConnectionState(EConnectionState.Online);
            }
            catch (Exception ex)
            {
                // Any failure to open is logged at information level and reported only as
                // Offline. Connect has already returned Success by then.
                s_Log.LogInformation("TryConnect - Failed with exception: " + ex);
                SetConnectionState(EConnectionState.Offline);
            }
        }

        /// <summary>Starts V.25 monitoring in asynchronous mode.</summary>
        /// <param name="completed">An optional completed notifier.</param>
        private void StartMonitoringAsync(Action<DeviceResult, MonitoringMode> completed)
        {
            // A new data set is added to m_DeviceData and given storage rate 1 before the scanner
            // starts. It stays in the data model even if the start fails.
            try
            {
                // create a new data set
                IDataSet dynamic = m_DeviceData.AddDataSet(true);

                // set rate to 1s
                dynamic.Setup.GlobalSetups.LoggerSetup.StorageRate.Value = 1;

                // setup dataset and scanner first
                bool? ok = m_Scanner.Start(dynamic);

                // not completed if user cancelled
                if (!ok.HasValue)
                {
                    // Null means cancelled. There is no state change and no callback, so the mode
                    // stays Starting until StopMonitoring resets it.
                    return;
                }

                // if device did not confirm the measurement!
                if (!ok.Value)
                {
                    // The device refused. Stopped is reported before the callback so the
                    // callback sees the final mode.
                    m_Scanner = null;
                    SetMonitoringState(MonitoringMode.Stopped);

                    if (completed != null)
                    {
                        completed(DeviceResult.Failure, MonitoringMode);
                    }

                    return;
                }

                // set monitoring state active
                SetMonitoringState(MonitoringMode.Running);

                // completed successfully!
                if (completed != null)
                {
                    // The caller is notified before scanning, because Scan blocks this thread
                    // until monitoring ends.
                    completed(DeviceResult.Success, MonitoringMode);
                }

                // measurement running...
                bool result = m_Scanner.Scan(dynamic);

                // Only a false result resets here. After true, m_Scanner and Running remain until
                // StopMonitoring.
                if (!result)
                {
                    m_Scanner = null;
                    SetMonitoringState(MonitoringMode.Stopped);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the callback, ends in Stopped with no
                // further callback.
                s_Log.LogError("StartMonitoringAsync - Failed with exception: " + ex);
                m_Scanner = null;
                SetMonitoringState(MonitoringMode.Stopped);
            }
        }

        /// <summary>The get temp file.</summary>
        /// <param name="extension">The extension.</param>
        /// <returns>The System.String.</returns>
        private static string GetTempFile(string extension)
        {
            // Example: "<temp>\<guid>.flx". The GUID string has no dot, so ChangeExtension simply
            // appends ".flx".
            string tempPath = System.IO.Path.GetTempPath();
            string name = System.Guid.NewGuid().ToString();
            string filename = System.IO.Path.ChangeExtension(name, extension);

            string localfile = System.IO.Path.Combine(tempPath, filename);
            return localfile;
        }

        /// <summary>The delete temp file.</summary>
        /// <param name="file">The file.</param>
        private static void DeleteTempFile(string file)
        {
            try
            {
                // File.Delete does not throw for a missing file, so a download that never created
                // it passes quietly. Other failures are only logged and never change the read
                // result.
                System.IO.File.Delete(file);
                s_Log.LogInformation("DeleteTempFile - Deleted temporary file " + file);
            }
            catch (Exception ex)
            {
                s_Log.LogWarning("DeleteTempFile - Deletion of temporary file " + file + " failed with exception " + ex);
            }
        }

        private EDeviceConnectionType GetConnectionType()
        {
            // COM settings map to USB, Bluetooth to Bluetooth and IArmTcpSettings to TCP. Any
            // other type throws IOException.
            if (m_ConnectionParams is IV25ComSettings)
            {
                return EDeviceConnectionType.USB;
            }
            if (m_ConnectionParams is IV25BluetoothSettings)
            {
                return EDeviceConnectionType.Bluetooth;
            }
            if (m_ConnectionParams is IArmTcpSettings)
            {
                return EDeviceConnectionType.TCP;
            }

            throw new System.IO.IOException("Unknown connection type!");
        }

        #region IDisposable

        /// <summary>The dispose.</summary>
        public void Dispose()
        {
            // Only the transport is released. Monitoring is not stopped and the sink is not
            // notified.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Called when [dispose].</summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing &&
                m_Transport != null)
            {
                m_Transport.Dispose();
                m_Transport = null;
            }
        }

        #endregion
    }
}
