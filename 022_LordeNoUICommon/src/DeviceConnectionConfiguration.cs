/*
 * Presents the connection settings for several device transports as one editable view model: V25
 * over COM, Bluetooth and TCP, Modbus over COM and TCP, and ARM over USB and TCP.
 * ReadFromConfiguration copies values from the current data source configuration into backing
 * fields, and WriteToConfiguration copies them back. The auto-read properties skip the fields and
 * write straight into the configuration. Serial ports, Bluetooth virtual ports and Bluetooth
 * devices are rescanned on thread-pool tasks, and the results are handed to the UI thread through
 * Invoke or BeginInvoke. A Modbus column editor exists only while the connection kind is Modbus
 * COM or Modbus TCP, and it is written back to configuration before each switch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.UI.Common.ViewModels.DeviceControl;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Most settings here are buffered in private fields and reach the configuration only through
    /// WriteToConfiguration. The ReadOnConnect and ReadSnaps properties are the exception: they
    /// read and write the configuration's AutoReadSettings directly, so a change to them applies at
    /// once.
    /// </summary>
    public class DeviceConnectionConfiguration : ViewModelBase
    {
        /// <summary>
        /// Null until ConnectionKindChanged selects a Modbus kind, and null again for any other
        /// kind. While it is null, ReadModbusFromConfiguration and WriteToModbusConfiguration do
        /// nothing.
        /// </summary>
        private ModbusColumnsToScanViewModel m_ModbusColumnsToScan;

        /// <summary>
        /// Subscribes to connection kind changes, builds the port, baud rate, parity and stop-bit
        /// lists and the commands, and then tries an initial Bluetooth discovery. Any failure in
        /// that last step is only logged.
        /// </summary>
        public DeviceConnectionConfiguration(ConnectionKindViewModel connectionKindViewModel)
            : base("")
        {
            // Until the first event arrives, ModbusColumnsToScan stays null.
            connectionKindViewModel.ConnectionKindChanged += ConnectionKindChanged;
            // Starts as an empty array so bindings see a non-null list before the asynchronous
            // Bluetooth port scan below replaces it.
            BluetoothSerialPorts = new SerialDeviceViewModel[] { };
			// This first scan runs synchronously on the constructing thread. Later rescans go
			// through UpdateSerialPorts on a worker task and refill this same collection instead
			// of replacing it.
			NonBluetoothSerialPorts =
				new ObservableCollection<SerialDeviceViewModel>(SerialDevicePort.FindAll().Where(d => d.Type != SerialDevicePort.SerialDevicePortType.Bluetooth).Select(p =>  new SerialDeviceViewModel(p)));
            // UpdateBluetoothPorts is async void and returns at its first await.
            // BluetoothSerialPorts is filled later from a worker thread.
            UpdateBluetoothPorts();
			// Takes a snapshot of the list, so later changes to Modbus.BaudRateList are not
			// reflected here.
			BaudRates = Modbus.BaudRateList.ToArray();
			// Created empty first so the property is non-null even if the Bluetooth block below
			// throws before it can reassign it.
			BluetoothDevices = new ObservableCollection<BluetoothDeviceViewModel>();

			// At this point every selected parity and stop-bit field is still null, so this call
			// only creates the two lists.
			ResetParityAndStopBits();

            // Every value of the enum, in declaration order, offered as choices for the auto-read
            // settings.
            ReadOnConnectAllValues = ((EAutoReadOnConnect[])Enum.GetValues(typeof(EAutoReadOnConnect))).Cast<EAutoReadOnConnect>();
            ReadOnMakeSnapAllValues = ((EAutoReadSnaps[])Enum.GetValues(typeof(EAutoReadSnaps))).Cast<EAutoReadSnaps>();

            // The rescan commands wrap async void methods, so Execute returns before the scan has
            // finished.
            ScanAvailablePortsCommand = new RelayCommand(UpdateSerialPorts, Logic.ApplicationReportManager);
            ScanAvailableBluetoothPortsCommand = new RelayCommand(UpdateBluetoothPorts, Logic.ApplicationReportManager);

            ExportModbusSettingsCommand = new RelayCommand(OnExportModbusSettings, Logic.ApplicationReportManager);
            ImportModbusSettingsCommand = new RelayCommand(OnImportModbusSettings, Logic.ApplicationReportManager);
            ResetModbusSerialCommand = new RelayCommand(OnResetSeriell, Logic.ApplicationReportManager);

            ScanBluetoothDevicesCommand = new RelayCommand(OnScanBluetoothDevices, Logic.ApplicationReportManager);
            PairSelectedDeviceCommand = new RelayCommand(OnPairSelectedDevice, Logic.ApplicationReportManager);

            try
            {
                // Uses the 32feet.NET overload that takes a maximum device count and
                // authenticated, remembered and unknown flags. The call asks for at most 10
                // devices, including authenticated and remembered ones but not unknown ones. The
                // client is disposed right after the call.
                using (var btClient = new BluetoothClient())
                {
                    // This runs in the constructor, before any binding has read the property, so
                    // no change notification is raised for the new collection.
                    BluetoothDevices = new ObservableCollection<BluetoothDeviceViewModel>(
                        btClient.DiscoverDevices(10,true,true,false).Select(bt => new BluetoothDeviceViewModel(bt)));
                }

                // Starts a full discovery on a worker task. When it finishes, it clears and
                // refills this same collection through BeginInvoke.
                ScanBluetoothDevicesCommand.Execute(null);

                // Raised only when the Bluetooth calls above did not throw. The getter still
                // catches its own exceptions.
                OnPropertyChanged(() => BluetoothSupported);
            }
            catch
            {
                // Any exception from the Bluetooth stack ends up here. BluetoothDevices stays as
                // the empty collection, and the full discovery scan is not started.
                s_BaseLog.LogWarning("Bluetooth was reported to not work");
            }
        }

        public IEnumerable<EAutoReadOnConnect> ReadOnConnectAllValues { get; private set; }
        public IEnumerable<EAutoReadSnaps> ReadOnMakeSnapAllValues { get; private set; }

        #region Commands
        public ICommand ScanAvailablePortsCommand { get; private set; }
        public ICommand ScanAvailableBluetoothPortsCommand { get; private set; }

        public ICommand ExportModbusSettingsCommand { get; private set; }
        public ICommand ImportModbusSettingsCommand { get; private set; }

        public ICommand ResetModbusSerialCommand { get; private set; }

        public ICommand ScanBluetoothDevicesCommand { get; private set; }
        public ICommand PairSelectedDeviceCommand { get; private set; }
        #endregion

        /// <summary>
        /// Only ConnectionKindChanged replaces this, through the private setter. The reference
        /// check skips the notification when the same instance is assigned again.
        /// </summary>
        public ModbusColumnsToScanViewModel ModbusColumnsToScan
        {
            get { return m_ModbusColumnsToScan; }
	        private set
	        {
	            if (ReferenceEquals(value, m_ModbusColumnsToScan))
	                return;
                
	            m_ModbusColumnsToScan = value;            
				OnPropertyChanged(() => ModbusColumnsToScan);
			}
        }

        /// <summary>
        /// Replaced by a new array on each scan rather than changed in place. For that reason
        /// ScanBluetoothPorts raises the change notification itself.
        /// </summary>
        public IEnumerable<SerialDeviceViewModel> BluetoothSerialPorts { get; private set; }

        /// <summary>
        /// The same instance is kept for the object's lifetime. ScanSerialPorts clears and refills
        /// it on the UI thread, so bindings to the collection stay valid.
        /// </summary>
        public ObservableCollection<SerialDeviceViewModel> NonBluetoothSerialPorts { get; private set; }

        public IEnumerable<int> BaudRates { get; private set; }

        /// <summary>
        /// The selected parity properties hold instances taken from this list, and their setters
        /// compare by reference. When ResetParityAndStopBits rebuilds the list, those selections
        /// are looked up again by value.
        /// </summary>
        public ObservableCollection<ParityViewModel> ParityValues { get; private set; }

        public ObservableCollection<StopBitsViewModel> StopBitValues { get; private set; }

        /// <summary>
        /// Resolved from CurrentConfig on every access. Each Current* accessor below therefore
        /// follows whatever configuration object is current at that moment, not the one present at
        /// construction.
        /// </summary>
        private IDataSourceConfig Config
        {
            get { return CurrentConfig.DataSourceConfig; }
        }

        #region V25 (COM)
        private IV25_COM CurrentV25Com
        {
            get { return Config.V25_COM_Config.CurrentConfig; }
        }

        private SerialDeviceViewModel m_V25ComSerialDevice;
        /// <summary>
        /// Buffered selection. It may be a stand-alone view model built from the configured port
        /// name when that port was not found by the last scan, and a rescan can reset it to null.
        /// </summary>
        public SerialDeviceViewModel V25_COM_SerialDevice
        {
            get { return m_V25ComSerialDevice; }
            set
            {
                if (ReferenceEquals(value, m_V25ComSerialDevice))
                    return;

                m_V25ComSerialDevice = value;
                OnPropertyChanged(() => V25_COM_SerialDevice);
            }
        }

        private int m_V25ComBaudRate;
        /// <summary>
        /// Buffered value. It is not checked against BaudRates here, and any integer is accepted.
        /// </summary>
        public int V25_COM_BaudRate
        {
            get { return m_V25ComBaudRate; }
            set
            {
                if (value == m_V25ComBaudRate)
                    return;

                m_V25ComBaudRate = value;
                OnPropertyChanged(() => V25_COM_BaudRate);
            }
        }

        private StopBitsViewModel m_V25ComStopBits;
        public StopBitsViewModel V25_COM_StopBits
        {
            get { return m_V25ComStopBits; }
            set
            {
                if (ReferenceEquals(value, m_V25ComStopBits))
                    return;

                m_V25ComStopBits = value;
                OnPropertyChanged(() => V25_COM_StopBits);
            }
        }

        private ParityViewModel m_V25ComParity;
        public ParityViewModel V25_COM_Parity
        {
            get { return m_V25ComParity; }
            set
            {
                if (ReferenceEquals(value, m_V25ComParity))
                    return;

                m_V25ComParity = value;
                OnPropertyChanged(() => V25_COM_Parity);
            }
        }

        /// <summary>
        /// Writes through to the V25 COM configuration at once. Calling WriteToConfiguration is not
        /// needed for this value, and skipping it does not undo the change.
        /// </summary>
        public EAutoReadOnConnect V25_COM_ReadOnConnect
        {
            get { return CurrentV25Com.AutoReadSettings.AutoReadConnect; }
            set
            {
                if (value == CurrentV25Com.AutoReadSettings.AutoReadConnect)
                    return;

                CurrentV25Com.AutoReadSettings.AutoReadConnect = value;
                OnPropertyChanged(() => V25_COM_ReadOnConnect);
            }
        }

        #endregion

        #region V25 (Bluetooth)
        /// <summary>
        /// Resolves the current Bluetooth V25 entry through Config on every access, like the other
        /// Current* accessors.
        /// </summary>
        private IV25_Bluetooth CurrentV25Bluetooth
        {
            get { return Config.V25_Bluetooth_Config.CurrentConfig; }
        }

		/// <summary>
		/// Pairs on a thread-pool task so the UI stays responsive. The rescan afterwards lets
		/// ScanBluetoothPorts pick a virtual port whose device id contains the newly paired
		/// device's address.
		/// </summary>
		private async void OnPairSelectedDevice()
	    {
			// With no device selected, the command does nothing.
			if (V25_BluetoothDevice == null)
				return;

			await Task.Run(() =>
			{
				V25_BluetoothDevice.Pair();
				UpdateBluetoothPorts();
			});
        }

		/// <summary>
		/// Async void, so the command returns at once. DeviceSearchRunning tracks the background
		/// discovery.
		/// </summary>
		private async void OnScanBluetoothDevices()
		{
			await Task.Run(()=>ScanBluetoothDevices());
		}

        /// <summary>
        /// Queries the radio on every read. Any exception from the Bluetooth stack makes it report
        /// false instead of throwing.
        /// </summary>
        public bool BluetoothSupported
        {
            get
            {
                try
                {
                    return BluetoothRadio.IsSupported;
                }
                catch
                {
                    return false;
                }
            }
        }

        private bool m_DeviceSearchRunning;
        /// <summary>
        /// Set from the worker thread in ScanBluetoothDevices. It has no equality check, so every
        /// assignment raises a notification.
        /// </summary>
        public bool DeviceSearchRunning
        {
            get { return m_DeviceSearchRunning; }
            private set
            {
                m_DeviceSearchRunning = value;
                OnPropertyChanged(() => DeviceSearchRunning);
            }
        }

        public ObservableCollection<BluetoothDeviceViewModel> BluetoothDevices { get; private set; }

        private BluetoothDeviceViewModel m_V25BluetoothDevice;
        /// <summary>
        /// Choosing a device starts a Bluetooth port rescan. That rescan sets
        /// V25_Bluetooth_VirtualPort to the port matching this device's address, or to null if none
        /// matches.
        /// </summary>
        public BluetoothDeviceViewModel V25_BluetoothDevice
        {
            get { return m_V25BluetoothDevice; }
            set
            {
                if (ReferenceEquals(value, m_V25BluetoothDevice))
                    return;

                m_V25BluetoothDevice = value;
                OnPropertyChanged(() => V25_BluetoothDevice);

                // Runs only when the selection really changed, because of the reference check
                // above.
                UpdateBluetoothPorts();
            }
        }

        private SerialDeviceViewModel m_V25BluetoothVirtualPort;
        /// <summary>
        /// Filled by ScanBluetoothPorts rather than read from configuration. ReadFromConfiguration
        /// sets it to null, and WriteToConfiguration stores its port only when it is non-null.
        /// </summary>
        public SerialDeviceViewModel V25_Bluetooth_VirtualPort
        {
            get { return m_V25BluetoothVirtualPort; }
            set
            {
                if (ReferenceEquals(value, m_V25BluetoothVirtualPort))
                    return;

                m_V25BluetoothVirtualPort = value;
                OnPropertyChanged(() => V25_Bluetooth_VirtualPort);
            }
        }

        private int m_V25BluetoothBaudRate;
        public int V25_Bluetooth_BaudRate
        {
            get { return m_V25BluetoothBaudRate; }
            set
            {
                if (value == m_V25BluetoothBaudRate)
                    return;

                m_V25BluetoothBaudRate = value;
                OnPropertyChanged(() => V25_Bluetooth_BaudRate);
            }
        }

        private StopBitsViewModel m_V25BluetoothStopBits;
        public StopBitsViewModel V25_Bluetooth_StopBits
        {
            get { return m_V25BluetoothStopBits; }
            set
            {
                if (ReferenceEquals(value, m_V25BluetoothStopBits))
                    return;

                m_V25BluetoothStopBits = value;
                OnPropertyChanged(() => V25_Bluetooth_StopBits);
            }
        }

        private ParityViewModel m_V25BluetoothParity;
        public ParityViewModel V25_Bluetooth_Parity
        {
            get { return m_V25BluetoothParity; }
            set
            {
                if (ReferenceEquals(value, m_V25BluetoothParity))
                    return;

                m_V25BluetoothParity = value;
                OnPropertyChanged(() => V25_Bluetooth_Parity);
            }
        }

        /// <summary>
        /// Like the COM variant, this writes through to the Bluetooth configuration's auto-read
        /// settings at once.
        /// </summary>
        public EAutoReadOnConnect V25_Bluetooth_ReadOnConnect
        {
            get { return CurrentV25Bluetooth.AutoReadSettings.AutoReadConnect; }
            set
            {
                if (value == CurrentV25Bluetooth.AutoReadSettings.AutoReadConnect)
                    return;

               CurrentV25Bluetooth.AutoReadSettings.AutoReadConnect = value;
                OnPropertyChanged(() => V25_Bluetooth_ReadOnConnect);
            }
        }

        /// <summary>
        /// Write-through as well. Of the V25 variants, only Bluetooth and TCP expose a snapshot
        /// setting.
        /// </summary>
        public EAutoReadSnaps V25_Bluetooth_ReadSnaps
        {
            get { return CurrentV25Bluetooth.AutoReadSettings.AutoReadSnaps; }
            set
            {
                if (value == CurrentV25Bluetooth.AutoReadSettings.AutoReadSnaps)
                    return;

                CurrentV25Bluetooth.AutoReadSettings.AutoReadSnaps = value;
                OnPropertyChanged(() => V25_Bluetooth_ReadSnaps);
            }
        }
        #endregion

        #region V25 (TCP)
        private IV25_TCP CurrentV25Tcp
        {
            get { return Config.V25_TCP_Config.CurrentConfig; }
        }

        private string m_V25TcpHost;
        /// <summary>
        /// Buffered and uncompared beyond string equality. No format check is made here.
        /// </summary>
        public string V25_TCP_Host
        {
            get { return m_V25TcpHost; }
            set
            {
                if (value == m_V25TcpHost)
                    return;

                m_V25TcpHost = value;
                OnPropertyChanged(() => V25_TCP_Host);
            }
        }

        private int m_V25TcpPort;
        public int V25_TCP_Port
        {
            get { return m_V25TcpPort; }
            set
            {
                if (value == m_V25TcpPort)
                    return;

                m_V25TcpPort = value;
                OnPropertyChanged(() => V25_TCP_Port);
            }
        }

        /// <summary>
        /// Write-through to the V25 TCP auto-read settings.
        /// </summary>
        public EAutoReadOnConnect V25_TCP_ReadOnConnect
        {
            get { return CurrentV25Tcp.AutoReadSettings.AutoReadConnect; }
            set
            {
                if (value == CurrentV25Tcp.AutoReadSettings.AutoReadConnect)
                    return;

                CurrentV25Tcp.AutoReadSettings.AutoReadConnect = value;
                OnPropertyChanged(() => V25_TCP_ReadOnConnect);
            }
        }

        public EAutoReadSnaps V25_TCP_ReadSnaps
        {
            get { return CurrentV25Tcp.AutoReadSettings.AutoReadSnaps; }
            set
            {
                if (value == CurrentV25Tcp.AutoReadSettings.AutoReadSnaps)
                    return;

                CurrentV25Tcp.AutoReadSettings.AutoReadSnaps = value;
                OnPropertyChanged(() => V25_TCP_ReadSnaps);
            }
        }
        #endregion

        #region Modbus (COM)
        /// <summary>
        /// The Modbus entries sit one level deeper, under ModbusConfig, than the V25 and ARM ones.
        /// </summary>
        private IModbus_COM CurrentModbusCom
        {
            get { return Config.ModbusConfig.Modbus_COM_Config.CurrentConfig; }
        }

	    /// <summary>
	    /// Buffered copy of the configuration's ScanRateMilliseconds. The value is not
	    /// range-checked.
	    /// </summary>
	    public int Modbus_COM_ScanRate
	    {
			
		    get { return m_ModbusComScanRate; }
		    set
		    {
				if (value == m_ModbusComScanRate)
					return;

			    m_ModbusComScanRate = value;
				OnPropertyChanged(()=>Modbus_COM_ScanRate);
		    }
	    }

		private int m_ModbusComScanRate;

	    /// <summary>
	    /// Buffered copy of SlaveID. Any integer is accepted here.
	    /// </summary>
	    public int Modbus_COM_SlaveId
	    {
		    get { return m_ModbusComSlaveId; }
		    set
		    {
				if (value == m_ModbusComSlaveId)
					return;

				m_ModbusComSlaveId = value;
				OnPropertyChanged(() => Modbus_COM_SlaveId);
			}
	    }

		private int m_ModbusComSlaveId;

	    private SerialDeviceViewModel m_ModbusComSerialDevice;
	    public SerialDeviceViewModel	Modbus_COM_SerialDevice
	    {
		    get { return m_ModbusComSerialDevice; }
		    set
		    {
				if (ReferenceEquals(value, m_ModbusComSerialDevice))
					return;

				m_ModbusComSerialDevice = value;
				OnPropertyChanged(() => Modbus_COM_SerialDevice);
			}
	    }

		private int m_ModbusComBaudRate;

	    public int Modbus_COM_BaudRate
	    {
		    get { return m_ModbusComBaudRate; }
		    set
		    {
				if (value == m_ModbusComBaudRate)
					return;

				m_ModbusComBaudRate = value;
				OnPropertyChanged(() => Modbus_COM_BaudRate);
			}
	    }

		private StopBitsViewModel m_ModbusComStopBits;
	    public StopBitsViewModel Modbus_COM_StopBits
	    {
		    get { return m_ModbusComStopBits; }
		    set
		    {
				if (ReferenceEquals(value, m_ModbusComStopBits))
					return;

				m_ModbusComStopBits = value;
				OnPropertyChanged(() => Modbus_COM_StopBits);
			}
	    }

		private ParityViewModel m_ModbusComParity;
	    public ParityViewModel Modbus_COM_Parity
	    {
		    get { return m_ModbusComParity; }
		    set
		    {
				if (ReferenceEquals(value, m_ModbusComParity))
					return;

				m_ModbusComParity = value;
				OnPropertyChanged(() => Modbus_COM_Parity);
			}
	    }

		private bool m_ModbusComUseCustomTimingSettings;

	    /// <summary>
	    /// The flag and the three timing values below are stored independently. The values are kept
	    /// and written back even while the flag is false.
	    /// </summary>
	    public bool Modbus_COM_UseCustomTimingSettings
	    {
		    get { return m_ModbusComUseCustomTimingSettings; }
		    set
		    {
				if (value == m_ModbusComUseCustomTimingSettings)
					return;

				m_ModbusComUseCustomTimingSettings = value;
				OnPropertyChanged(() => Modbus_COM_UseCustomTimingSettings);
		    }
	    }

		private uint m_ModbusComReadTimeoutMilliseconds;
	    /// <summary>
	    /// Unsigned, so a negative timeout cannot be held. Zero is passed on unchanged.
	    /// </summary>
	    public uint Modbus_COM_ReadTimeoutMilliseconds
	    {
		    get { return m_ModbusComReadTimeoutMilliseconds; }
		    set
		    {
				if (value == m_ModbusComReadTimeoutMilliseconds)
					return;

				m_ModbusComReadTimeoutMilliseconds = value;
				OnPropertyChanged(() => Modbus_COM_ReadTimeoutMilliseconds);
			}
	    }

		private uint m_ModbusComRetryCount;
	    public uint Modbus_COM_RetryCount
	    {
		    get { return m_ModbusComRetryCount; }
		    set
		    {
				if (value == m_ModbusComRetryCount)
					return;

				m_ModbusComRetryCount = value;
				OnPropertyChanged(() => Modbus_COM_RetryCount);
			}
	    }

		private uint m_ModbusComWaitToRetryMilliseconds;
	    public uint Modbus_COM_WaitToRetryMilliseconds
	    {
		    get { return m_ModbusComWaitToRetryMilliseconds; }
		    set
		    {
				if (value == m_ModbusComWaitToRetryMilliseconds)
					return;

				m_ModbusComWaitToRetryMilliseconds = value;
				OnPropertyChanged(() => Modbus_COM_WaitToRetryMilliseconds);
			}
	    }

        /// <summary>
        /// Write-through to the Modbus COM auto-read settings, unlike the buffered serial fields
        /// above it.
        /// </summary>
        public EAutoReadOnConnect Modbus_COM_ReadOnConnect
        {
            get { return CurrentModbusCom.AutoReadSettings.AutoReadConnect; }
            set
            {
                if (value == CurrentModbusCom.AutoReadSettings.AutoReadConnect)
                    return;

                CurrentModbusCom.AutoReadSettings.AutoReadConnect = value;
                OnPropertyChanged(() => Modbus_COM_ReadOnConnect);
            }
        }

        public EAutoReadSnaps Modbus_COM_ReadSnaps
        {
            get { return CurrentModbusCom.AutoReadSettings.AutoReadSnaps; }
            set
            {
                if (value == CurrentModbusCom.AutoReadSettings.AutoReadSnaps)
                    return;

                CurrentModbusCom.AutoReadSettings.AutoReadSnaps = value;
                OnPropertyChanged(() => Modbus_COM_ReadSnaps);
            }
        }
        #endregion

        #region Modbus (TCP)
        /// <summary>
        /// Resolved through ModbusConfig on every access, like CurrentModbusCom.
        /// </summary>
        private IModbus_TCP CurrentModbusTcp
        {
            get { return Config.ModbusConfig.Modbus_TCP_Config.CurrentConfig; }
        }

	    public int Modbus_TCP_ScanRate
	    {
		    get { return m_ModbusTcpScanRate; }
		    set
		    {
				if (value == m_ModbusTcpScanRate)
					return;

				m_ModbusTcpScanRate = value;
				OnPropertyChanged(() => Modbus_TCP_ScanRate);
			}
	    }

		private int m_ModbusTcpScanRate;
	    public int Modbus_TCP_SlaveId
	    {
		    get { return m_ModbusTcpSlaveId; }
		    set
		    {
				if (value == m_ModbusTcpSlaveId)
					return;

				m_ModbusTcpSlaveId = value;
				OnPropertyChanged(() => Modbus_TCP_SlaveId);
			}
	    }

		private int m_ModbusTcpSlaveId;

	    private string m_ModbusTcpHost;
	    public string Modbus_TCP_Host
	    {
		    get { return m_ModbusTcpHost; }
		    set
		    {
				if (value == m_ModbusTcpHost)
					return;
				
				m_ModbusTcpHost = value;
				OnPropertyChanged(() => Modbus_TCP_Host);
			}
	    }

		private int m_ModbusTcpPort;
	    public int Modbus_TCP_Port
	    {
		    get { return m_ModbusTcpPort; }
		    set
		    {
				if (value == m_ModbusTcpPort)
					return;

				m_ModbusTcpPort = value;
				OnPropertyChanged(() => Modbus_TCP_Port);
		    }
	    }

		private bool m_ModbusTcpUseCustomTimingSettings;

	    /// <summary>
	    /// Same independent flag-and-values layout as the COM timing settings.
	    /// </summary>
	    public bool Modbus_TCP_UseCustomTimingSettings
	    {
		    get { return m_ModbusTcpUseCustomTimingSettings; }
		    set
		    {
				if (value == m_ModbusTcpUseCustomTimingSettings)
					return;

				m_ModbusTcpUseCustomTimingSettings = value;
				OnPropertyChanged(() => Modbus_TCP_UseCustomTimingSettings);
			}
	    }

	    private uint m_ModbusTcpReadTimeoutMilliseconds;
	    public uint Modbus_TCP_ReadTimeoutMilliseconds
	    {
		    get { return m_ModbusTcpReadTimeoutMilliseconds; }
		    set
		    {
				if (value == m_ModbusTcpReadTimeoutMilliseconds)
					return;

				m_ModbusTcpReadTimeoutMilliseconds = value;
				OnPropertyChanged(() => Modbus_TCP_ReadTimeoutMilliseconds);
			}
	    }

	    private uint m_ModbusTcpRetryCount;
	    public uint Modbus_TCP_RetryCount
	    {
		    get { return m_ModbusTcpRetryCount; }
		    set
		    {
				if (value == m_ModbusTcpRetryCount)
					return;

				m_ModbusTcpRetryCount = value;
				OnPropertyChanged(() => Modbus_TCP_RetryCount);
			}
	    }

	    private uint m_ModbusTcpWaitToRetryMilliseconds;
	    public uint Modbus_TCP_WaitToRetryMilliseconds
	    {
		    get { return m_ModbusTcpWaitToRetryMilliseconds; }
		    set
		    {
				if (value == m_ModbusTcpWaitToRetryMilliseconds)
					return;

				m_ModbusTcpWaitToRetryMilliseconds = value;
				OnPropertyChanged(() => Modbus_TCP_WaitToRetryMilliseconds);
		    }
	    }

        /// <summary>
        /// Write-through to the Modbus TCP auto-read settings.
        /// </summary>
        public EAutoReadOnConnect Modbus_TCP_ReadOnConnect
        {
            get { return CurrentModbusTcp.AutoReadSettings.AutoReadConnect; }
            set
            {
                if (value == CurrentModbusTcp.AutoReadSettings.AutoReadConnect)
                    return;

                CurrentModbusTcp.AutoReadSettings.AutoReadConnect = value;
                OnPropertyChanged(() => Modbus_TCP_ReadOnConnect);
            }
        }

        public EAutoReadSnaps Modbus_TCP_ReadSnaps
        {
            get { return CurrentModbusTcp.AutoReadSettings.AutoReadSnaps; }
            set
            {
                if (value == CurrentModbusTcp.AutoReadSettings.AutoReadSnaps)
                    return;

                CurrentModbusTcp.AutoReadSettings.AutoReadSnaps = value;
                OnPropertyChanged(() => Modbus_TCP_ReadSnaps);
            }
        }
        #endregion

        #region ARM (USB)
        /// <summary>
        /// Unlike the other transports, Arm_USB_Config is the settings object itself, with no
        /// CurrentConfig level in between.
        /// </summary>
        private IArm_USB_Config CurrentArmUsb
        {
            get { return Config.Arm_USB_Config; }
        }

	    private int m_ArmUsbScanRate;
		/// <summary>
		/// The only buffered ARM USB value. The auto-read settings below are write-through.
		/// </summary>
		public int ARM_USB_ScanRate
		{
			get { return m_ArmUsbScanRate; }
			set
			{
				if (value == m_ArmUsbScanRate)
					return;

				m_ArmUsbScanRate = value;
				OnPropertyChanged(() => ARM_USB_ScanRate);
			}
		}

        public EAutoReadOnConnect ARM_USB_ReadOnConnect
        {
            get { return CurrentArmUsb.AutoReadSettings.AutoReadConnect; }
            set
            {
                if (value == CurrentArmUsb.AutoReadSettings.AutoReadConnect)
                    return;

                CurrentArmUsb.AutoReadSettings.AutoReadConnect = value;
                OnPropertyChanged(() => ARM_USB_ReadOnConnect);
            }
        }

        public EAutoReadSnaps ARM_USB_ReadSnaps
        {
            get { return CurrentArmUsb.AutoReadSettings.AutoReadSnaps; }
            set
            {
                if (value == CurrentArmUsb.AutoReadSettings.AutoReadSnaps)
                    return;

                CurrentArmUsb.AutoReadSettings.AutoReadSnaps = value;
                OnPropertyChanged(() => ARM_USB_ReadSnaps);
            }
        }
        #endregion

        #region ARM (TCP)
        /// <summary>
        /// Resolved through Config on every access.
        /// </summary>
        private IArm_TCP CurrentArmTcp
        {
            get { return Config.Arm_TCP_Config.CurrentConfig; }
        }

	    private int m_ArmTcpScanRate;

	    public int ARM_TCP_ScanRate
	    {
		    get { return m_ArmTcpScanRate; }
		    set
		    {
				if (value == m_ArmTcpScanRate)
					return;

				m_ArmTcpScanRate = value;
				OnPropertyChanged(() => ARM_TCP_ScanRate);
			}
	    }

		private string m_ArmTcpHost;
	    public string ARM_TCP_Host
	    {
		    get { return m_ArmTcpHost; }
		    set
		    {
				if (value == m_ArmTcpHost)
					return;

				m_ArmTcpHost = value;
				OnPropertyChanged(() => ARM_TCP_Host);
			}
	    }

	    private int m_ArmTcpPort;
	    public int ARM_TCP_Port
	    {
		    get { return m_ArmTcpPort; }
		    set
		    {
				if (value == m_ArmTcpPort)
					return;

				m_ArmTcpPort = value;
				OnPropertyChanged(() => ARM_TCP_Port);
			}
	    }

        /// <summary>
        /// Write-through to the ARM TCP auto-read settings.
        /// </summary>
        public EAutoReadOnConnect ARM_TCP_ReadOnConnect
        {
            get { return CurrentArmTcp.AutoReadSettings.AutoReadConnect; }
            set
            {
                if (value == CurrentArmTcp.AutoReadSettings.AutoReadConnect)
                    return;

                CurrentArmTcp.AutoReadSettings.AutoReadConnect = value;
                OnPropertyChanged(() => ARM_TCP_ReadOnConnect);
            }
        }

        public EAutoReadSnaps ARM_TCP_ReadSnaps
        {
            get { return CurrentArmTcp.AutoReadSettings.AutoReadSnaps; }
            set
            {
                if (value == CurrentArmTcp.AutoReadSettings.AutoReadSnaps)
                    return;

                CurrentArmTcp.AutoReadSettings.AutoReadSnaps = value;
                OnPropertyChanged(() => ARM_TCP_ReadSnaps);
            }
        }
        #endregion


        /// <summary>
        /// Rebuilds both lists with fresh view model instances and remaps the current selections by
        /// value. Both lists are then announced here, because ResetParityAndStopBits replaces them
        /// without raising notifications.
        /// </summary>
        public void LanguageChanged()
        {
            ResetParityAndStopBits();

            OnPropertyChanged(() => ParityValues);
            OnPropertyChanged(() => StopBitValues);
        }

		/// <summary>
		/// Loads the Modbus columns first and then every buffered field. OnPropertyChangedAll at
		/// the end also refreshes the write-through properties, whose configuration objects may
		/// have changed since they were last read.
		/// </summary>
		public void ReadFromConfiguration()
		{
            //modbus first
            ReadModbusFromConfiguration();

            // If the configured port is missing from the last scan, a new view model wrapping the
            // port name keeps the setting. For example, a configured "COM7" with no COM7 present
            // still yields a selection with Port "COM7", which WriteToConfiguration writes back
            // unchanged.
            V25_COM_SerialDevice = NonBluetoothSerialPorts.FirstOrDefault(d => d.Port == CurrentV25Com.COMConfig.Port) ?? new SerialDeviceViewModel(CurrentV25Com.COMConfig.Port);
            V25_COM_BaudRate = CurrentV25Com.COMConfig.Baudrate;
            // FirstOrDefault yields null when the configured value is not in the list built from
            // Modbus.StopBitsList. The same applies to the parity lookup below.
            V25_COM_StopBits = StopBitValues.FirstOrDefault(oneElem => oneElem.StopBits == CurrentV25Com.COMConfig.StopBits);
            V25_COM_Parity = ParityValues.FirstOrDefault(oneElem => oneElem.Parity == CurrentV25Com.COMConfig.Parity);

            //Bluetooth
            V25_Bluetooth_VirtualPort = null;
            // The virtual port was cleared just above rather than looked up from configuration. It
            // is chosen again by ScanBluetoothPorts from the selected device, and while it is null
            // the stored port is left alone.
            V25_Bluetooth_BaudRate = CurrentV25Bluetooth.COMConfig.Baudrate;
            V25_Bluetooth_StopBits = StopBitValues.FirstOrDefault(oneElem => oneElem.StopBits == CurrentV25Bluetooth.COMConfig.StopBits);
            V25_Bluetooth_Parity = ParityValues.FirstOrDefault(oneElem => oneElem.Parity == CurrentV25Bluetooth.COMConfig.Parity);

            //TCP
            V25_TCP_Host = CurrentV25Tcp.TCPConfig.IP;
            V25_TCP_Port = CurrentV25Tcp.TCPConfig.Port;

            // Reads the same Modbus fields that the import command refreshes, so both paths stay
            // consistent.
            ReadModbusFieldsFromConfiguration();

            // ARM USB has no connection fields here, only the scan rate.
            ARM_USB_ScanRate = CurrentArmUsb.ScanRateMilliseconds;

            ARM_TCP_ScanRate = CurrentArmTcp.ScanRateMilliseconds;
			ARM_TCP_Host = CurrentArmTcp.TCPConfig.IP;
			ARM_TCP_Port = CurrentArmTcp.TCPConfig.Port;

			// Announces every property at once, so the individual notifications raised by the
			// setters above are repeated.
			OnPropertyChangedAll();
		}

        /// <summary>
        /// Reads the Modbus COM and TCP fields from the configuration.
        /// </summary>
        private void ReadModbusFieldsFromConfiguration()
        {
            Modbus_COM_ScanRate = CurrentModbusCom.ScanRateMilliseconds;
            Modbus_COM_SlaveId = CurrentModbusCom.SlaveID;
            Modbus_COM_SerialDevice = NonBluetoothSerialPorts.FirstOrDefault(d => d.Port == CurrentModbusCom.COMConfig.Port) ?? new SerialDeviceViewModel(CurrentModbusCom.COMConfig.Port);
            Modbus_COM_BaudRate = CurrentModbusCom.COMConfig.Baudrate;
            // First, unlike the V25 lookups, throws InvalidOperationException when the configured
            // stop bits or parity is not in the list.
            Modbus_COM_StopBits = StopBitValues.First(oneElem => oneElem.StopBits == CurrentModbusCom.COMConfig.StopBits);
            Modbus_COM_Parity = ParityValues.First(oneElem => oneElem.Parity == CurrentModbusCom.COMConfig.Parity);

            // Copies all four timing values whatever the flag says.
            Modbus_COM_UseCustomTimingSettings = CurrentModbusCom.ModbusTiming.UseCustomTimingSettings;
            Modbus_COM_ReadTimeoutMilliseconds = CurrentModbusCom.ModbusTiming.ReadTimeoutMilliseconds;
            Modbus_COM_RetryCount = CurrentModbusCom.ModbusTiming.RetryCount;
            Modbus_COM_WaitToRetryMilliseconds = CurrentModbusCom.ModbusTiming.WaitToRetryMilliseconds;

            Modbus_TCP_ScanRate = CurrentModbusTcp.ScanRateMilliseconds;
            Modbus_TCP_SlaveId = CurrentModbusTcp.SlaveID;
            Modbus_TCP_Host = CurrentModbusTcp.TCPConfig.IP;
            Modbus_TCP_Port = CurrentModbusTcp.TCPConfig.Port;

            Modbus_TCP_UseCustomTimingSettings = CurrentModbusTcp.ModbusTiming.UseCustomTimingSettings;
            Modbus_TCP_ReadTimeoutMilliseconds = CurrentModbusTcp.ModbusTiming.ReadTimeoutMilliseconds;
            Modbus_TCP_RetryCount = CurrentModbusTcp.ModbusTiming.RetryCount;
            Modbus_TCP_WaitToRetryMilliseconds = CurrentModbusTcp.ModbusTiming.WaitToRetryMilliseconds;
        }

		/// <summary>
		/// Flushes the Modbus columns first, then copies every buffered field into its
		/// configuration object. The auto-read settings need no step here because they were already
		/// written when set.
		/// </summary>
		public void WriteToConfiguration()
		{
            WriteToModbusConfiguration();

            // A missing selection is stored as an empty port name.
            CurrentV25Com.COMConfig.Port = V25_COM_SerialDevice == null ? string.Empty : V25_COM_SerialDevice.Port;
            CurrentV25Com.COMConfig.Baudrate = V25_COM_BaudRate;
            CurrentV25Com.COMConfig.Parity = V25_COM_Parity.Parity;
            CurrentV25Com.COMConfig.StopBits = V25_COM_StopBits.StopBits;

            //Write the selected BT. virtual port out..
            if (V25_Bluetooth_VirtualPort != null)
            {
                // Skipped when no virtual port was matched, so the previously stored port survives
                // a read-and-write cycle in which the device's port was not found.
                CurrentV25Bluetooth.COMConfig.Port = V25_Bluetooth_VirtualPort.Port;
            }

            CurrentV25Bluetooth.COMConfig.Baudrate = V25_Bluetooth_BaudRate;
            CurrentV25Bluetooth.COMConfig.Parity = V25_Bluetooth_Parity.Parity;
            CurrentV25Bluetooth.COMConfig.StopBits = V25_Bluetooth_StopBits.StopBits;

            CurrentV25Tcp.TCPConfig.IP = V25_TCP_Host;
            CurrentV25Tcp.TCPConfig.Port = V25_TCP_Port;

            // The Modbus fields are written after the columns were flushed at the start of this
            // method.
            CurrentModbusCom.ScanRateMilliseconds = Modbus_COM_ScanRate;
            CurrentModbusCom.SlaveID = Modbus_COM_SlaveId;
            CurrentModbusCom.COMConfig.Port = Modbus_COM_SerialDevice == null ? string.Empty : Modbus_COM_SerialDevice.Port;
            CurrentModbusCom.COMConfig.Baudrate = Modbus_COM_BaudRate;
            CurrentModbusCom.COMConfig.StopBits = Modbus_COM_StopBits.StopBits;
            CurrentModbusCom.COMConfig.Parity = Modbus_COM_Parity.Parity;
            CurrentModbusCom.ModbusTiming.UseCustomTimingSettings = Modbus_COM_UseCustomTimingSettings;
            CurrentModbusCom.ModbusTiming.ReadTimeoutMilliseconds = Modbus_COM_ReadTimeoutMilliseconds;
            CurrentModbusCom.ModbusTiming.RetryCount = Modbus_COM_RetryCount;
            CurrentModbusCom.ModbusTiming.WaitToRetryMilliseconds = Modbus_COM_WaitToRetryMilliseconds;

            CurrentModbusTcp.ScanRateMilliseconds = Modbus_TCP_ScanRate;
            CurrentModbusTcp.SlaveID = Modbus_TCP_SlaveId;
            CurrentModbusTcp.TCPConfig.IP = Modbus_TCP_Host;
            CurrentModbusTcp.TCPConfig.Port = Modbus_TCP_Port;
            CurrentModbusTcp.ModbusTiming.UseCustomTimingSettings = Modbus_TCP_UseCustomTimingSettings;
            CurrentModbusTcp.ModbusTiming.ReadTimeoutMilliseconds = Modbus_TCP_ReadTimeoutMilliseconds;
            CurrentModbusTcp.ModbusTiming.RetryCount = Modbus_TCP_RetryCount;
            CurrentModbusTcp.ModbusTiming.WaitToRetryMilliseconds = Modbus_TCP_WaitToRetryMilliseconds;

            // ARM USB carries only the scan rate back.
            CurrentArmUsb.ScanRateMilliseconds = ARM_USB_ScanRate;

            CurrentArmTcp.ScanRateMilliseconds = ARM_TCP_ScanRate;
            CurrentArmTcp.TCPConfig.IP = ARM_TCP_Host;
            CurrentArmTcp.TCPConfig.Port = ARM_TCP_Port;
		}

        /// <summary>
        /// With no Modbus kind selected there are no columns to load, so the call returns quietly.
        /// </summary>
        private void ReadModbusFromConfiguration()
        {
            if (ModbusColumnsToScan == null)
                return;

            ModbusColumnsToScan.ReadFromConfiguration();
        }

        /// <summary>
        /// Same null guard as the read helper. It is used by both WriteToConfiguration and the
        /// export command.
        /// </summary>
        private void WriteToModbusConfiguration()
        {
            if (ModbusColumnsToScan == null)
                return;

            ModbusColumnsToScan.WriteToConfiguration();
        }

        /// <summary>
        /// Replaces both lists with new collections and then points every non-null selection at the
        /// equal-valued instance in the new list. For example, a Modbus COM parity holding Even is
        /// swapped for the new list's Even instance, and a value missing from the new list becomes
        /// null.
        /// </summary>
        private void ResetParityAndStopBits()
        {
            ParityValues = new ObservableCollection<ParityViewModel>();
            StopBitValues = new ObservableCollection<StopBitsViewModel>();

            // The order of Modbus.ParityList sets the order shown in the list.
            foreach (Parity oneValue in Modbus.ParityList)
			{
				ParityValues.Add(new ParityViewModel(oneValue));
            }

            foreach (StopBits oneValue in Modbus.StopBitsList)
            {
                StopBitValues.Add(new StopBitsViewModel(oneValue));
            }

            // Parity and settings need to be reset
            if (m_V25ComParity != null)
                V25_COM_Parity = ParityValues.FirstOrDefault(oneElem => oneElem.Parity == m_V25ComParity.Parity);

            if (m_V25BluetoothParity != null)
                V25_Bluetooth_Parity = ParityValues.FirstOrDefault(oneElem => oneElem.Parity == m_V25BluetoothParity.Parity);

            if (m_V25ComStopBits != null)
                V25_COM_StopBits = StopBitValues.FirstOrDefault(oneElem => oneElem.StopBits == m_V25ComStopBits.StopBits);

            if (m_V25BluetoothStopBits != null)
                V25_Bluetooth_StopBits = StopBitValues.FirstOrDefault(oneElem => oneElem.StopBits == m_V25BluetoothStopBits.StopBits);

            // All six parity and stop-bit selections are remapped. Fields that are still null, as
            // in the constructor call, stay null.
            if (m_ModbusComParity != null)
                Modbus_COM_Parity = ParityValues.FirstOrDefault(oneElem => oneElem.Parity == m_ModbusComParity.Parity);

            if (m_ModbusComStopBits != null)
                Modbus_COM_StopBits = StopBitValues.FirstOrDefault(oneElem => oneElem.StopBits == m_ModbusComStopBits.StopBits);
        }

        /// <summary>
        /// Saves the outgoing column editor into its configuration before replacing it. It then
        /// builds a new editor over the column list of the chosen Modbus configuration, or clears
        /// it for non-Modbus kinds.
        /// </summary>
        private void ConnectionKindChanged(object sender, ConnectionKindChangedEventArgs e)
        {
            if (ModbusColumnsToScan != null)
            {
                // Without this write, column edits made under the previous connection kind would
                // be lost when the view model is replaced.
                ModbusColumnsToScan.WriteToConfiguration();
            }

            switch (e.ConnectionKind)
            {
                case EConnectionKind.Modbus_COM:
                    // The editor is built over the columns of the current Modbus COM
                    // configuration, and ReadFromConfiguration loads its state.
                    ModbusColumnsToScan = new ModbusColumnsToScanViewModel(Config.ModbusConfig.Modbus_COM_Config.CurrentConfig.ModbusColumns);
                    ModbusColumnsToScan.ReadFromConfiguration();
                    break;
                case EConnectionKind.Modbus_TCP:
                    ModbusColumnsToScan = new ModbusColumnsToScanViewModel(Config.ModbusConfig.Modbus_TCP_Config.CurrentConfig.ModbusColumns);
                    ModbusColumnsToScan.ReadFromConfiguration();
                    break;
                default:
                    // A null editor turns the Modbus read and write helpers into no-ops until a
                    // Modbus kind is chosen again.
                    ModbusColumnsToScan = null;
                    break;
            }
        }

        /// <summary>
        /// Asks for a target file named by default after the current time in yyyy_MM_dd_HH_mm
        /// format. It remembers the directory, flushes the column editor and saves the Modbus
        /// configuration, and reports a failed save in an error message box.
        /// </summary>
        private void OnExportModbusSettings()
        {
            var fileDialog = new FileSaveDialogViewModel
            {
                DefaultExt = ".ModbusConfig.xml",
                Filter = Localizator.GetText(ECategory.CommonFiles, "CommonFilesConfigModbusFiles") + " (*.ModbusConfig.xml)|*.ModbusConfig.xml"
                         + "|" + Localizator.GetText(ECategory.CommonFiles, "CommonFilesAllFiles") + " (*.*)|*.*",
                Title = Localizator.GetText(ECategory.CommonFiles, "DataSourceViewModbusExportConfigTitle"),
                InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles,
                FileName = string.Format("{0:yyyy_MM_dd_HH_mm}", DateTime.Now)
            };

            OpenDialog(fileDialog);
            // Continues only when the dialog reports IsClosed. Otherwise nothing is saved and the
            // remembered directory stays unchanged.
            if (!fileDialog.IsClosed)
                return;

            string filename = fileDialog.FileName;

            // Stored globally, so the next export or import dialog opens in this directory.
            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = System.IO.Path.GetDirectoryName(filename);

            // Only the columns are flushed here. Buffered Modbus fields such as the baud rate
            // reach the configuration only through WriteToConfiguration.
            WriteToModbusConfiguration();
            // SaveModbusConfig reports success as a bool, and a false result leads to the error
            // message.
            bool exported = ConfigManager.SaveModbusConfig(filename);
            if (!exported)
            {
                string msg = LordeNo.Localization.UI.UI.CommonConfigExportFailed;
                MessageBoxHelper.ShowMessageBox(msg, LordeNo.Localization.UI.UI.CommonLordeNo, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxStyle.OKYesNoCancelMessageBoxStyle, System.Windows.MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Same dialog flow as export. On success it reloads only the Modbus columns and Modbus
        /// fields from the freshly loaded configuration.
        /// </summary>
        private void OnImportModbusSettings()
        {
            var fileDialog = new FileOpenDialogViewModel
            {
                DefaultExt = ".ModbusConfig.xml",
                Filter = Localizator.GetText(ECategory.CommonFiles, "CommonFilesConfigModbusFiles") + " (*.ModbusConfig.xml)|*.ModbusConfig.xml"
                         + "|" + Localizator.GetText(ECategory.CommonFiles, "CommonFilesAllFiles") + " (*.*)|*.*",
                Title = Localizator.GetText(ECategory.CommonFiles, "DataSourceViewModbusImportConfigTitle"),
                InitialDirectory = CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles
            };

            OpenDialog(fileDialog);
            if (!fileDialog.IsClosed)
                return;

            string filename = fileDialog.FileName;

            CurrentConfig.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = System.IO.Path.GetDirectoryName(filename);

            // On failure the method shows an error and returns before any field is re-read, so the
            // screen keeps its previous values.
            bool imported = Logic.ConfigManager.LoadModbusConfig(filename);
            if (!imported)
            {
                string msg = LordeNo.Localization.UI.UI.CommonConfigImportFailed;
                MessageBoxHelper.ShowMessageBox(msg, LordeNo.Localization.UI.UI.CommonLordeNo, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxStyle.OKYesNoCancelMessageBoxStyle, System.Windows.MessageBoxResult.None);
                return;
            }

            // Refreshes the Modbus columns and Modbus fields from the loaded configuration. The
            // other fields on this screen are not re-read here.
            ReadModbusFromConfiguration();
            ReadModbusFieldsFromConfiguration();
        }

        /// <summary>
        /// Resets only the Modbus COM serial settings, to 9600 baud, one stop bit and even parity.
        /// FirstOrDefault yields null if the lists lack those values, and the port, slave id and
        /// timing fields are left untouched.
        /// </summary>
        private void OnResetSeriell()
        {
            Modbus_COM_BaudRate = 9600;
            Modbus_COM_StopBits = StopBitValues.FirstOrDefault(oneElem => oneElem.StopBits == StopBits.One);
            Modbus_COM_Parity = ParityValues.FirstOrDefault(oneElem => oneElem.Parity == Parity.Even);
        }

        /// <summary>
        /// Async void wrapper so the command does not block the UI thread while ports are
        /// enumerated.
        /// </summary>
        private async void UpdateSerialPorts()
	    {
		    await Task.Run(()=>ScanSerialPorts());
	    }


	    /// <summary>
	    /// Async void wrapper. It is also called from the constructor, from the V25_BluetoothDevice
	    /// setter and after pairing.
	    /// </summary>
	    private async void UpdateBluetoothPorts()
	    {
		    await Task.Run(() => ScanBluetoothPorts());
	    }

        /// <summary>
        /// Captures both selections before the list is refilled with new instances, then selects
        /// again by port name. For example, a selected "COM3" that is found again becomes the new
        /// COM3 instance. If COM3 is gone the selection becomes null, and WriteToConfiguration
        /// would then store an empty port.
        /// </summary>
        private void ScanSerialPorts()
        {
            var v25ComPort = V25_COM_SerialDevice;
            var modbusComPort = Modbus_COM_SerialDevice;
            // ToArray forces the enumeration to run on the worker thread, before anything is
            // handed to the UI thread.
            var ports = SerialDevicePort.FindAll().Where(d => d.Type != SerialDevicePort.SerialDevicePortType.Bluetooth).Select(p => new SerialDeviceViewModel(p)).ToArray();

            // Back to UI thread
            Invoke(() =>
            {
                NonBluetoothSerialPorts.Clear();
                Array.ForEach(ports, NonBluetoothSerialPorts.Add);
            }, System.Windows.Threading.DispatcherPriority.Background);

            // The reselections are issued after the refill, so they search the newly added
            // instances.
            if (v25ComPort != null)
            {
                Invoke(() => { V25_COM_SerialDevice = NonBluetoothSerialPorts.FirstOrDefault(d => d.Port == v25ComPort.Port); }, System.Windows.Threading.DispatcherPriority.Background);
            }
            if (modbusComPort != null)
            {
                Invoke(() => { Modbus_COM_SerialDevice = NonBluetoothSerialPorts.FirstOrDefault(d => d.Port == modbusComPort.Port); }, System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Assigns the property from the worker thread and raises its notification on the UI
        /// thread. It then matches the selected device to a virtual port whose DeviceId contains
        /// the device address, or null if none matches.
        /// </summary>
        private void ScanBluetoothPorts()
        {
            BluetoothSerialPorts = SerialDevicePort.FindAll().Where(d => d.Type == SerialDevicePort.SerialDevicePortType.Bluetooth).Select(p => new SerialDeviceViewModel(p)).ToArray();

            Invoke(() =>
            {
                OnPropertyChanged(() => BluetoothSerialPorts);

                if (V25_BluetoothDevice != null)
                {
                    // Runs only with a device selected, so with none selected the previous virtual
                    // port is kept.
                    V25_Bluetooth_VirtualPort = BluetoothSerialPorts.FirstOrDefault(p => p.DeviceId.Contains(V25_BluetoothDevice.Address));
                }
            }, System.Windows.Threading.DispatcherPriority.Background);
        }

		/// <summary>
		/// Runs on a worker task. Because the UI update is posted with BeginInvoke, the finally
		/// block can set DeviceSearchRunning back to false before the collection has actually been
		/// refilled.
		/// </summary>
		private void ScanBluetoothDevices()
		{
			DeviceSearchRunning = true;
			try
			{

				BluetoothDeviceInfo[] devices;

				using (var btClient = new BluetoothClient())
				{
					// The parameterless overload performs a full discovery and blocks this worker
					// thread until it completes.
					devices = btClient.DiscoverDevices();
				}

				BeginInvoke(new Action(() =>
				{
					BluetoothDevices.Clear();

                    foreach (var device in devices)
                    {
						BluetoothDevices.Add(new BluetoothDeviceViewModel(device));
                    }

                    // Auto-selects only when nothing is chosen. Sorting ascending by LastUsed and
                    // taking the last entry picks the most recently used device, and with ties the
                    // later one in discovery order wins. An empty list gives null. A non-null pick
                    // triggers a Bluetooth port rescan through the setter.
                    if (V25_BluetoothDevice == null)
                    {
                        V25_BluetoothDevice = BluetoothDevices.OrderBy(bt => bt.LastUsed).LastOrDefault();
                    }
                }), System.Windows.Threading.DispatcherPriority.Background);
			}
			catch (Exception)
			{
				// On failure the device list and the current selection are left as they were.
				s_BaseLog.LogWarning("Bluetooth device discovery failed");
			}
			finally
			{
				DeviceSearchRunning = false;
			}
		}
    }
}
