/*
 * Builds connection-settings objects from the current data-source configuration for the chosen
 * connection kind, and wraps a device object so that a setup write is checked by reading it back
 * and logging any differences. ConnectionSettingsHandler is shared state: SetConnectionParameters
 * copies the configured values into a settings object, Update later refreshes only the scan rate,
 * and DeviceControl reads CurrentConnectionSettings when it creates a firmware updater.
 * DeviceControl forwards most calls, properties and events unchanged to the wrapped
 * IDeviceControl. Until SetConnectionParameters has succeeded, Update changes nothing and
 * CreateFirmwareUpdater returns null.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataProvider;
using LordeNo.Definitions;
using LordeNo.Logic.Calculation;
using LordeNo.Logic.Report;
using LordeNo.Localization;

namespace LordeNo.Logic
{
    /// <summary>
    /// Holds the connection kind and settings chosen for the current connection; DeviceControl
    /// reads them when monitoring starts and when a firmware updater is created.
    /// </summary>
    internal class ConnectionSettingsHandler
    {
        /// <summary>
        /// Queried on every SetConnectionParameters and Update call, so each call sees the
        /// configuration as it is at that moment.
        /// </summary>
        private readonly IConfigurationManager m_ConfigManager;

        public ConnectionSettingsHandler( IConfigurationManager configManager )
        {
            m_ConfigManager = configManager;
        }

        /// <summary>
        /// Set by a numeric cast from EConnectionKind, so the Update switch only matches a kind if
        /// both enums use the same number for it.
        /// </summary>
        public EFluxusConnectionKind CurrentConnectionType { get; private set; }
        public IConnectionSettings CurrentConnectionSettings { get; private set; }

        /// <summary>
        /// Returns the handler to the state with no connection, which makes Update a no-op and
        /// CreateFirmwareUpdater return null.
        /// </summary>
        public void Reset()
        {
            CurrentConnectionType = EFluxusConnectionKind.None;
            CurrentConnectionSettings = null;
        }

        /// <summary>
        /// Copies the configured values for the given kind into a new settings object and returns
        /// true; for any other kind it returns false. The type is stored before the switch, so on
        /// false CurrentConnectionType is still updated while CurrentConnectionSettings keeps its
        /// previous value.
        /// </summary>
        public bool SetConnectionParameters( EConnectionKind kind )
        {
            var dataSourceConfig = m_ConfigManager.CurrentConfiguration.DataSourceConfig;
            CurrentConnectionType = (EFluxusConnectionKind) kind;

            switch( kind )
            {
                case EConnectionKind.V25_COM:
                    CurrentConnectionSettings = new V25ComSettings( dataSourceConfig.V25_COM_Config.CurrentConfig );
                    return true;
                case EConnectionKind.V25_Bluetooth:
                    CurrentConnectionSettings = new V25BluetoothSettings( dataSourceConfig.V25_Bluetooth_Config.CurrentConfig );
                    return true;
                case EConnectionKind.V25_TCP:
                    CurrentConnectionSettings = new V25TcpSettings( dataSourceConfig.V25_TCP_Config.CurrentConfig );
                    return true;
                case EConnectionKind.Modbus_COM:
                    CurrentConnectionSettings = new ModbusComSettings( dataSourceConfig.ModbusConfig.Modbus_COM_Config.CurrentConfig );
                    return true;
                case EConnectionKind.Modbus_TCP:
                    CurrentConnectionSettings = new ModbusTcpSettings( dataSourceConfig.ModbusConfig.Modbus_TCP_Config.CurrentConfig );
                    return true;
                case EConnectionKind.ARM_USB:
                    // The USB configuration is passed as is, while the other kinds pass their
                    // CurrentConfig entry.
                    CurrentConnectionSettings = new ArmUsbSettings( dataSourceConfig.Arm_USB_Config );
                    return true;
                case EConnectionKind.ARM_TCP:
                    CurrentConnectionSettings = new ArmTcpSettings( dataSourceConfig.Arm_TCP_Config.CurrentConfig );
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Refreshes only ScanRateMilliseconds from the configuration for the Modbus and ARM kinds;
        /// all other values stay as copied by SetConnectionParameters. V25 kinds, None, and
        /// settings of an unexpected class leave everything unchanged.
        /// </summary>
        public void Update()
        {
            var dataSourceConfig = m_ConfigManager.CurrentConfiguration.DataSourceConfig;

            switch( CurrentConnectionType )
            {
                case EFluxusConnectionKind.Modbus_COM:
                {
                    var connectionSetting = CurrentConnectionSettings as ModbusComSettings;
                    if( connectionSetting == null )
                        return;
                    connectionSetting.ScanRateMilliseconds = dataSourceConfig.ModbusConfig.Modbus_COM_Config.CurrentConfig.ScanRateMilliseconds;
                    break;
                }
                case EFluxusConnectionKind.Modbus_TCP:
                {
                    var connectionSetting = CurrentConnectionSettings as ModbusTcpSettings;
                    if( connectionSetting == null )
                        return;
                    connectionSetting.ScanRateMilliseconds = dataSourceConfig.ModbusConfig.Modbus_TCP_Config.CurrentConfig.ScanRateMilliseconds;
                    break;
                }
                case EFluxusConnectionKind.ARM_USB:
                {
                    var connectionSetting = CurrentConnectionSettings as ArmUsbSettings;
                    if( connectionSetting == null )
                        return;
                    connectionSetting.ScanRateMilliseconds = dataSourceConfig.Arm_USB_Config.ScanRateMilliseconds;
                    break;
                }
                case EFluxusConnectionKind.ARM_TCP:
                {
                    var connectionSetting = CurrentConnectionSettings as ArmTcpSettings;
                    if( connectionSetting == null )
                        return;
                    connectionSetting.ScanRateMilliseconds = dataSourceConfig.Arm_TCP_Config.CurrentConfig.ScanRateMilliseconds;
                    break;
                }
            }
        }

        /// <summary>
        /// Snapshot of the Modbus serial configuration; ScanRateMilliseconds alone has a public
        /// setter so Update can change it after construction.
        /// </summary>
        private class ModbusComSettings : IModbusComSettings
        {
            public ModbusComSettings( IModbus_COM iv25ComConfig )
            {
                AutoReadSettings = new FluxusAutoReadSettings( iv25ComConfig.AutoReadSettings );
                SlaveID = iv25ComConfig.SlaveID;
                ScanRateMilliseconds = iv25ComConfig.ScanRateMilliseconds;
                ComConfig = new FluxusComConfig( iv25ComConfig.COMConfig );
                ModbusTiming = new FluxusModbusTimingConfig( iv25ComConfig.ModbusTiming );
                ModbusColumns = new FluxusModbusColumnsConfig( iv25ComConfig.ModbusColumns );
            }

            public IFluxusAutoReadSettings AutoReadSettings { get; private set; }
            public int SlaveID { get; private set; }
            public int ScanRateMilliseconds { get; set; }
            public IFluxusComConfig ComConfig { get; private set; }
            public IFluxusModbusTimingConfig ModbusTiming { get; private set; }
            public IFluxusModbusColumnsConfig ModbusColumns { get; private set; }
        }

        /// <summary>
        /// Modbus TCP counterpart of ModbusComSettings, with a TCP endpoint in place of the serial
        /// port settings.
        /// </summary>
        private class ModbusTcpSettings : IModbusTcpSettings
        {
            public ModbusTcpSettings( IModbus_TCP iv25ComConfig )
            {
                AutoReadSettings = new FluxusAutoReadSettings( iv25ComConfig.AutoReadSettings );
                SlaveID = iv25ComConfig.SlaveID;
                ScanRateMilliseconds = iv25ComConfig.ScanRateMilliseconds;
                TcpConfig = new FluxusTcpConfig( iv25ComConfig.TCPConfig );
                ModbusTiming = new FluxusModbusTimingConfig( iv25ComConfig.ModbusTiming );
                ModbusColumns = new FluxusModbusColumnsConfig( iv25ComConfig.ModbusColumns );
            }

            public IFluxusAutoReadSettings AutoReadSettings { get; private set; }
            public int SlaveID { get; private set; }
            public int ScanRateMilliseconds { get; set; }
            public IFluxusTcpConfig TcpConfig { get; private set; }
            public IFluxusModbusTimingConfig ModbusTiming { get; private set; }
            public IFluxusModbusColumnsConfig ModbusColumns { get; private set; }
        }

        /// <summary>
        /// ARM TCP snapshot; only ScanRateMilliseconds can be changed after construction.
        /// </summary>
        private class ArmTcpSettings : IArmTcpSettings
        {
            public ArmTcpSettings( IArm_TCP armTcpConfig )
            {
                AutoReadSettings = new FluxusAutoReadSettings( armTcpConfig.AutoReadSettings );
                TcpConfig = new FluxusTcpConfig( armTcpConfig.TCPConfig );
                ScanRateMilliseconds = armTcpConfig.ScanRateMilliseconds;
            }

            public IFluxusAutoReadSettings AutoReadSettings { get; private set; }
            public int ScanRateMilliseconds { get; set; }
            public IFluxusTcpConfig TcpConfig { get; private set; }
        }

        /// <summary>
        /// ARM USB snapshot that identifies the device by serial number; only ScanRateMilliseconds
        /// can be changed after construction.
        /// </summary>
        private class ArmUsbSettings : IArmUsbSettings
        {
            public ArmUsbSettings( IArm_USB_Config armUsbConfig )
            {
                AutoReadSettings = new FluxusAutoReadSettings( armUsbConfig.AutoReadSettings );
                ScanRateMilliseconds = armUsbConfig.ScanRateMilliseconds;
                SerialNumber = armUsbConfig.SerialNumber;
            }

            public IFluxusAutoReadSettings AutoReadSettings { get; private set; }
            public int ScanRateMilliseconds { get; set; }
            public string SerialNumber { get; private set; }
        }

        /// <summary>
        /// V25 TCP snapshot without a scan rate, so Update has no case for it.
        /// </summary>
        private class V25TcpSettings : IV25TcpSettings
        {
            public V25TcpSettings( IV25_TCP iv25TcpConfig )
            {
                AutoReadSettings = new FluxusAutoReadSettings( iv25TcpConfig.AutoReadSettings );
                TcpConfig = new FluxusTcpConfig( iv25TcpConfig.TCPConfig );
            }

            public IFluxusAutoReadSettings AutoReadSettings { get; private set; }
            public IFluxusTcpConfig TcpConfig { get; private set; }
        }

        /// <summary>
        /// V25 Bluetooth snapshot, made from serial port settings.
        /// </summary>
        private class V25BluetoothSettings : IV25BluetoothSettings
        {
            public V25BluetoothSettings( IV25_Bluetooth iv25ComConfig )
            {
                AutoReadSettings = new FluxusAutoReadSettings( iv25ComConfig.AutoReadSettings );
                ComConfig = new FluxusComConfig( iv25ComConfig.COMConfig );
            }

            public IFluxusAutoReadSettings AutoReadSettings { get; private set; }
            public IFluxusComConfig ComConfig { get; private set; }
        }

        /// <summary>
        /// V25 serial snapshot, fixed once constructed.
        /// </summary>
        private class V25ComSettings : IV25ComSettings
        {
            public V25ComSettings( IV25_COM iv25ComConfig )
            {
                AutoReadSettings = new FluxusAutoReadSettings( iv25ComConfig.AutoReadSettings );
                ComConfig = new FluxusComConfig( iv25ComConfig.COMConfig );
            }

            public IFluxusAutoReadSettings AutoReadSettings { get; private set; }

            public IFluxusComConfig ComConfig { get; private set; }
        }

        /// <summary>
        /// Copies the configured IP into Host together with the port.
        /// </summary>
        private class FluxusTcpConfig : IFluxusTcpConfig
        {
            public FluxusTcpConfig( ITCPConfig tcpConfig )
            {
                Host = tcpConfig.IP;
                Port = tcpConfig.Port;
            }

            public string Host { get; private set; }
            public int Port { get; private set; }
        }

        /// <summary>
        /// Copies the serial port name, baud rate, stop bits and parity; the last two use the
        /// System.IO.Ports enums.
        /// </summary>
        private class FluxusComConfig : IFluxusComConfig
        {
            public FluxusComConfig( ICOMConfig comConfig )
            {
                Port = comConfig.Port;
                Baudrate = comConfig.Baudrate;
                StopBits = comConfig.StopBits;
                Parity = comConfig.Parity;
            }

            public string Port { get; private set; }

            public int Baudrate { get; private set; }

            public StopBits StopBits { get; private set; }

            public Parity Parity { get; private set; }
        }

        /// <summary>
        /// Converts the configuration's auto-read enums into the Fluxus enums through the two
        /// overloaded Map methods below.
        /// </summary>
        private class FluxusAutoReadSettings : IFluxusAutoReadSettings
        {
            public FluxusAutoReadSettings( IAutoReadSettings autoReadSettings )
            {
                AutoReadConnect = Map( autoReadSettings.AutoReadConnect );
                AutoReadSnaps = Map( autoReadSettings.AutoReadSnaps );
            }

            public EFluxusAutoReadOnConnect AutoReadConnect { get; private set; }
            public EFluxusAutoReadSnaps AutoReadSnaps { get; private set; }

            /// <summary>
            /// Maps each named value one to one; any other value falls back to No, so nothing is
            /// read on connect.
            /// </summary>
            private static EFluxusAutoReadOnConnect Map( EAutoReadOnConnect autoReadOnConnect )
            {
                switch( autoReadOnConnect )
                {
                    case EAutoReadOnConnect.Everything:
                        return EFluxusAutoReadOnConnect.Everything;
                    case EAutoReadOnConnect.Setup:
                        return EFluxusAutoReadOnConnect.Setup;
                    case EAutoReadOnConnect.SetupAndSnaps:
                        return EFluxusAutoReadOnConnect.SetupAndSnaps;
                    case EAutoReadOnConnect.No:
                        return EFluxusAutoReadOnConnect.No;
                    default:
                        return EFluxusAutoReadOnConnect.No;
                }
            }

            /// <summary>
            /// Any value other than Always or No falls back to Always, which is the opposite
            /// fallback from the on-connect mapping above.
            /// </summary>
            private static EFluxusAutoReadSnaps Map( EAutoReadSnaps autoReadSnaps )
            {
                switch( autoReadSnaps )
                {
                    case EAutoReadSnaps.Always:
                        return EFluxusAutoReadSnaps.Always;
                    case EAutoReadSnaps.No:
                        return EFluxusAutoReadSnaps.No;
                    default:
                        return EFluxusAutoReadSnaps.Always;
                }
            }
        }

        /// <summary>
        /// Copies the Modbus timing values unchanged; UseCustomTimingSettings is copied next to the
        /// numbers.
        /// </summary>
        private class FluxusModbusTimingConfig : IFluxusModbusTimingConfig
        {
            public FluxusModbusTimingConfig( IModbusTimingConfig modbusTiming )
            {
                UseCustomTimingSettings = modbusTiming.UseCustomTimingSettings;
                ReadTimeoutMilliseconds = modbusTiming.ReadTimeoutMilliseconds;
                RetryCount = modbusTiming.RetryCount;
                WaitToRetryMilliseconds = modbusTiming.WaitToRetryMilliseconds;
            }

            public bool UseCustomTimingSettings { get; private set; }
            public uint ReadTimeoutMilliseconds { get; private set; }
            public uint RetryCount { get; private set; }
            public uint WaitToRetryMilliseconds { get; private set; }
        }

        private class FluxusModbusColumnsConfig : IFluxusModbusColumnsConfig
        {
            public FluxusModbusColumnsConfig( IModbusColumnsConfig modbusColumns )
            {
                // Select is deferred, so the source column list is read and new
                // FluxusModbusColumnConfig objects are built each time ModbusColumns is
                // enumerated, not here; changes made to the source collection later show up in
                // those results.
                ModbusColumns = modbusColumns.ModbusColumns.Select( ( c ) => new FluxusModbusColumnConfig( c ) );
            }

            public IEnumerable<IFluxusModbusColumnConfig> ModbusColumns { get; private set; }
        }

        /// <summary>
        /// Pairs a channel name with a logger column number, both copied unchanged.
        /// </summary>
        private class FluxusModbusColumnConfig : IFluxusModbusColumnConfig
        {
            public FluxusModbusColumnConfig( IModbusColumnConfig modbusColumnConfig )
            {
                Channel = modbusColumnConfig.Channel;
                LoggerCol = modbusColumnConfig.LoggerCol;
            }

            public string Channel { get; private set; }
            public uint LoggerCol { get; private set; }
        }
    }

    /// <summary>
    /// Logic-layer wrapper around IDeviceControl that forwards most members and adds three things:
    /// setup read-back checking after a write, selection clearing and scan-rate refresh before
    /// monitoring, and firmware updater creation from the current connection settings.
    /// </summary>
    internal class DeviceControl : ILogicDeviceControl
    {
        private readonly IDeviceControl m_Device;
        private readonly ILogicDeviceData m_DeviceData;
        private readonly ConnectionSettingsHandler m_ProviderSettingsHandler;
        /// <summary>
        /// Supplies the display names and value texts written to the log by LogSetupDifferences.
        /// </summary>
        private readonly EditStateValueProvider m_ValueProvider = new EditStateValueProvider();

        public DeviceControl( IDeviceControl device, ILogicDeviceData deviceData, ConnectionSettingsHandler providerSettingsHandler )
        {
            m_Device = device;
            m_DeviceData = deviceData;
            m_ProviderSettingsHandler = providerSettingsHandler;
        }

        public void ReadCurrentSetup( Action<DeviceResult> completed )
        {
            m_Device.ReadCurrentSetup( completed );
        }

        /// <summary>
        /// Runs write, read-back and compare as a chain of callbacks, and completed is invoked once
        /// on every path. The setup reference is taken before writing so that it can be compared
        /// with whatever CurrentSetup.LogicSetup holds after the read-back.
        /// </summary>
        public void WriteCurrentSetup( Action<DeviceResult> completed )
        {
            var setupWritten = m_DeviceData.CurrentSetup.LogicSetup;

            // Runs after the read-back. A failed read is passed on with no compare; on success the
            // differences are logged first and completed gets the successful result.
            Action<DeviceResult> readCompleted = result =>
                                                 {
                                                     if( result != DeviceResult.Success )
                                                     {
                                                         completed( result );
                                                         return;
                                                     }
                                                     var setupRead = m_DeviceData.CurrentSetup.LogicSetup;
                                                     LogSetupDifferences( setupWritten, setupRead );
                                                     completed( result );
                                                 };

            // Runs after the write. A failed write is reported at once and no read-back is done.
            Action<DeviceResult> action = result =>
                                          {
                                              if( result != DeviceResult.Success )
                                              {
                                                  completed( result );
                                                  return;
                                              }
                                              ReadCurrentSetup( readCompleted );
                                          };
            m_Device.WriteCurrentSetup( action );
        }

        public void SetDeviceTime( DateTime deviceTime, Action<DeviceResult> completed )
        {
            m_Device.SetDeviceTime( deviceTime, completed );
        }

        public void GetDeviceTime( Action<DeviceResult, DateTime> completed )
        {
            m_Device.GetDeviceTime( completed );
        }

        public void GetLoggerInfo( Action<DeviceResult, ILoggerInfos> completed )
        {
            m_Device.GetLoggerInfo( completed );
        }

        public void ReadSnaps( Action<DeviceResult> completed )
        {
            m_Device.ReadSnaps( completed );
        }

        public void ReadLogger( Action<DeviceResult> completed )
        {
            m_Device.ReadLogger( completed );
        }

        public void Cancel()
        {
            m_Device.Cancel();
        }

        /// <summary>
        /// Clears the selection and applies the configured scan rate, so changes made since
        /// connecting take effect, before the device starts monitoring.
        /// </summary>
        public void StartMonitoring( Action<DeviceResult, MonitoringMode> completed )
        {
            m_DeviceData.Selection.ClearSelection( true );
            m_ProviderSettingsHandler.Update();
            m_Device.StartMonitoring( completed );
        }

        public void StopMonitoring( StopMeasurementRequestedDelegate stopMeasurementRequestedDelegate, Action<DeviceResult, MonitoringMode> completed )
        {
            m_Device.StopMonitoring( stopMeasurementRequestedDelegate, completed );
        }

        public void StartMeasure( StartMeasurementCompletedDelegate startMeasurementCompletedDelegate )
        {
            m_Device.StartMeasure( startMeasurementCompletedDelegate );
        }

        public void StopMeasure( Action<DeviceResult> completed )
        {
            m_Device.StopMeasure( completed );
        }

        public void SendCommand( DeviceCommand command, CommandParameters commandParameters, Action<DeviceResult> completed )
        {
            m_Device.SendCommand( command, commandParameters, completed );
        }

        public bool IsReadCurrentSetupSupported
        {
            get { return m_Device.IsReadCurrentSetupSupported; }
        }

        public bool IsWriteCurrentSetupSupported
        {
            get { return m_Device.IsWriteCurrentSetupSupported; }
        }

        public bool IsReadSnapsSupported
        {
            get { return m_Device.IsReadSnapsSupported; }
        }

        public bool IsReadLoggerSupported
        {
            get { return m_Device.IsReadLoggerSupported; }
        }

        public bool IsCancelSupported
        {
            get { return m_Device.IsCancelSupported; }
        }

        public bool IsMeasureControlSupported
        {
            get { return m_Device.IsMeasureControlSupported; }
        }

        public bool IsFirmwareUpdateSupported
        {
            get { return m_Device.IsFirmwareUpdateSupported; }
        }

        /// <summary>
        /// Returns null when no connection settings were set; otherwise the device builds the
        /// updater from the current settings object.
        /// </summary>
        public IFluxusFirmwareUpdater CreateFirmwareUpdater()
        {
            IConnectionSettings connectionSettings = m_ProviderSettingsHandler.CurrentConnectionSettings;
            if( connectionSettings == null )
                return null;

            IFluxusFirmwareUpdater fluxusFirmwareUpdater = m_Device.CreateFirmwareUpdater( connectionSettings );
            return fluxusFirmwareUpdater;
        }

        public IProgramProtection ProgramProtection
        {
            get { return m_Device.ProgramProtection; }
        }

        /// <summary>
        /// Both get and set go straight to the device; this class stores no copy.
        /// </summary>
        public bool AllowDeviceConfigurationIfProtected
        {
            get { return m_Device.AllowDeviceConfigurationIfProtected; }
            set { m_Device.AllowDeviceConfigurationIfProtected = value; }
        }

        public IEnumerable<DeviceCommand> SupportedCommands
        {
            get { return m_Device.SupportedCommands; }
        }

        public EConnectionState ConnectionState
        {
            get { return m_Device.ConnectionState; }
        }

        public MonitoringMode MonitoringMode
        {
            get { return m_Device.MonitoringMode; }
        }

        public IMeasureInfos MeasureInfos
        {
            get { return m_Device.MeasureInfos; }
        }

        public IMonitoringStatistics MonitoringStatistics
        {
            get { return m_Device.MonitoringStatistics; }
        }

        /// <summary>
        /// Handlers are added to and removed from the device's event directly, so DeviceControl
        /// keeps no subscriber list and the device decides what is passed as the sender.
        /// </summary>
        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged
        {
            add { m_Device.ConnectionStateChanged += value; }
            remove { m_Device.ConnectionStateChanged -= value; }
        }

        public event EventHandler<MonitoringChangedEventArgs> MonitoringChanged
        {
            add { m_Device.MonitoringChanged += value; }
            remove { m_Device.MonitoringChanged -= value; }
        }

        public event EventHandler<ProgressEventArgs> Progress
        {
            add { m_Device.Progress += value; }
            remove { m_Device.Progress -= value; }
        }

        public BusyState BusyState
        {
            get { return m_Device.BusyState; }
        }

        public event EventHandler<BusyStateEventArgs> BusyStateChanged
        {
            add { m_Device.BusyStateChanged += value; }
            remove { m_Device.BusyStateChanged -= value; }
        }

        /// <summary>
        /// Compares the written setup with the read-back setup and logs each differing item. Both
        /// arguments are cast to LogicSetup, so other ILogicSetup implementations cause an
        /// InvalidCastException.
        /// </summary>
        private void LogSetupDifferences( ILogicSetup setupWritten, ILogicSetup setupRead )
        {
            // CompareReadOnlyValues is static and is switched off only while the matcher is built,
            // so read-only values are left out of this compare; it is set back to true right
            // after, which also affects any comparison running at the same time.
            TransmitterValue.CompareReadOnlyValues = false;
            var setupMatcher = new SetupMatcher( (LogicSetup) setupWritten, new List<LogicSetup> {(LogicSetup) setupRead} );
            TransmitterValue.CompareReadOnlyValues = true;

            // HasDifferences is read from the written setup after the matcher has compared it, so
            // this check depends on the matcher built above.
            if( !setupWritten.HasDifferences )
            {
                s_Log.LogVerbose( "LogSetupDifferences - No differences between written and read-back setup." );
                setupMatcher.Dispose();
                return;
            }

            // Built from the written setup, so each entry's ReferenceItem is the written value and
            // its ComparisonValues hold the read-back ones.
            var differencesTable = new DifferencesTable( setupWritten );

            s_Log.LogWarning( "LogSetupDifferences - There are setup differences between written and read-back setup:" );
            s_Log.LogWarning( "-----------------------------------------------------------------------------------------------------------" );
            // The container header line is logged at verbose level while the element header uses
            // warning, which matches how the loop below logs containers and transmitter values.
            s_Log.LogVerbose( "    Container:  ('Written to device'  /  'Read from device')" );
            s_Log.LogWarning( "         Element:  'Written to device'  /  'Read from device'" );
            s_Log.LogWarning( "-----------------------------------------------------------------------------------------------------------" );
            foreach( var entry in differencesTable.Differences )
            {
                // Entries with no comparison value are skipped and produce no log line.
                if( entry.ComparisonValues.Any() )
                {
                    var name = m_ValueProvider.GetName( entry.ReferenceItem );
                    var compareElement = entry.ComparisonValues.FirstOrDefault();
                    if( compareElement == null )
                        return;

                    var referenceValue = m_ValueProvider.GetValueText( entry.ReferenceItem, null );
                    var compareValue = m_ValueProvider.GetValueText( compareElement.Item, null );

                    // Values are appended only when at least one side has text. For example, name
                    // "X" with values "1" and "2" becomes "X:  '1'  /  '2'"; if both are empty,
                    // only the name is logged.
                    if( !string.IsNullOrEmpty( referenceValue ) || !string.IsNullOrEmpty( compareValue ) )
                    {
                        name += string.Format( ":  '{0}'  /  '{1}'", referenceValue, compareValue );
                    }

                    // Differing transmitter values are logged as errors; all other items, such as
                    // containers, are logged at verbose level.
                    if( entry.ReferenceItem is ITransmitterValueBase )
                    {
                        s_Log.LogError( name );
                    }
                    else
                    {
                        s_Log.LogVerbose( name );
                    }
                }
            }
            // The matcher is disposed only after the table has been built and logged.
            setupMatcher.Dispose();
        }

        /// <summary>
        /// One trace source shared by all instances, tagged "Logic.DeviceControl".
        /// </summary>
        private static readonly GardeVik.Tools.TraceLog.Source s_Log = new GardeVik.Tools.TraceLog.Source( "Logic.DeviceControl" );
    }
}
