/*
 * Keeps per-connection-kind recent-device lists for a device picker. Six observable collections
 * mirror the LRU lists stored in CurrentConfig.DataSourceConfig, and only the list of the active
 * connection kind is edited, cleared or applied. When a connection is used, UpdateLRUConfig moves
 * or adds that device's entry to the end of the stored list, trims the list to twenty, rebuilds
 * the visible collection newest-first and raises LRUChanged. Choosing an entry through SelectedLRU
 * first checks whether loaded device data may be discarded. It then copies the entry's settings
 * into the current config and raises LeastRecentlyUsedDeviceSelected.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Carries the Id of the chosen entry, which is that entry's index in the stored LRU list for
    /// the active connection kind.
    /// </summary>
    public class LeastRecentlyUsedDeviceSelectedEventArgs : EventArgs
    {
        public LeastRecentlyUsedDeviceSelectedEventArgs(int deviceId)
        {
            DeviceId = deviceId;
        }

        public int DeviceId { get; private set; }
    }

    public class LeastRecentUsedDeviceListViewModel : ViewModelBase
    {
        /// <summary>
        /// Upper bound on stored entries per connection kind. Each add removes at most one entry at
        /// index 0, so a full list stays at 20: 20 plus one new device makes 21, then one is
        /// deleted.
        /// </summary>
        private const int MaxLRUs = 20;

        private LeastRecentUsedDeviceViewModel m_SelectedLRU;
        private Boolean m_IsLRUOpen;
        /// <summary>
        /// Used only to decide whether selecting an entry must first close the loaded device data.
        /// </summary>
        private readonly ConnectionViewModel m_Connection;

        public LeastRecentUsedDeviceListViewModel(ConnectionViewModel connection, ConnectionKindViewModel connectionKindViewModel)
            : base(String.Empty)
        {
            m_Connection = connection;

            ConnectionKindViewModel = connectionKindViewModel;
            // IsLRUFilled depends on the connection kind, so a kind change must re-raise its
            // notice.
            ConnectionKindViewModel.ConnectionKindChanged += ConnectionKindViewModel_ConnectionKindChanged;

            LRUV25COM = new ObservableCollection<LeastRecentUsedV25COMViewModel>();
            LRUV25Bluetooth = new ObservableCollection<LeastRecentUsedV25BluetoothViewModel>();
            LRUV25TCP = new ObservableCollection<LeastRecentUsedV25TCPViewModel>();
            LRUModbusCOM = new ObservableCollection<LeastRecentUsedModbusCOMViewModel>();
            LRUModbusTCP = new ObservableCollection<LeastRecentUsedModbusTCPViewModel>();
            LRUArmTCP = new ObservableCollection<LeastRecentUsedArmTCPViewModel>();
            m_IsLRUOpen = false;

            ClearLRUCommand = new RelayCommandWithParameter(OnClearLRU, Logic.ApplicationReportManager);

            // Fills all six collections up front, so a later change of connection kind needs only
            // an IsLRUFilled notice, not a rebuild.
            UpdateLRULists(true);
        }

        public ConnectionKindViewModel ConnectionKindViewModel { get; private set; }
        public ObservableCollection<LeastRecentUsedV25COMViewModel> LRUV25COM { get; private set; }
        public ObservableCollection<LeastRecentUsedV25BluetoothViewModel> LRUV25Bluetooth { get; private set; }
        public ObservableCollection<LeastRecentUsedV25TCPViewModel> LRUV25TCP { get; private set; }

        public ObservableCollection<LeastRecentUsedModbusCOMViewModel> LRUModbusCOM { get; private set; }
        public ObservableCollection<LeastRecentUsedModbusTCPViewModel> LRUModbusTCP { get; private set; }

        public ObservableCollection<LeastRecentUsedArmTCPViewModel> LRUArmTCP { get; private set; }

        /// <summary>
        /// The setter skips equal values so no redundant change notice is raised. Selecting an
        /// entry and clearing the list both set it to false.
        /// </summary>
        public Boolean IsLRUOpen
        {
            get { return m_IsLRUOpen; }
            set
            {
                if (m_IsLRUOpen == value)
                {
                    return;
                }

                m_IsLRUOpen = value;
                OnPropertyChanged(() => IsLRUOpen);
            }
        }

        /// <summary>
        /// True when the collection for the current connection kind has entries; any other kind
        /// yields false. Because the value is computed, its change notice must be raised after
        /// lists are rebuilt or the kind changes, as UpdateLRULists and the kind handler do.
        /// </summary>
        public Boolean IsLRUFilled
        {
            get
            {
                switch (ConnectionKindViewModel.ConnectionKind)
                {
                    case EConnectionKind.V25_COM:
                        return LRUV25COM.Count != 0;
                    case EConnectionKind.V25_TCP:
                        return LRUV25TCP.Count != 0;
                    case EConnectionKind.V25_Bluetooth:
                        return LRUV25Bluetooth.Count != 0;
                    case EConnectionKind.Modbus_COM:
                        return LRUModbusCOM.Count != 0;
                    case EConnectionKind.Modbus_TCP:
                        return LRUModbusTCP.Count != 0;
                    case EConnectionKind.ARM_TCP:
                        return LRUArmTCP.Count != 0;
                }

                return false;
            }
        }

        /// <summary>
        /// The setter acts like a command: the chosen entry is applied and then dropped, because
        /// ResetList sets the field back to null. After any non-null assignment, the getter
        /// therefore returns null.
        /// </summary>
        public LeastRecentUsedDeviceViewModel SelectedLRU
        {
            get { return m_SelectedLRU; }
            set
            {
                // A null assignment does nothing: it neither resets the list nor closes the
                // picker.
                if (value == null)
                {
                    return;
                }

                // If device data is loaded and may not be discarded, TryClose returns false. In
                // that case nothing is written and no selection event is raised, but the list is
                // still reset and the picker closed below.
                bool hasClosed = TryClose();

                if (hasClosed)
                {
                    IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;

                    // The value must be the view model type that matches the current connection
                    // kind, or the cast throws InvalidCastException. Only what that entry's
                    // WriteToCurrentConfig copies is changed in the active settings.
                    switch (ConnectionKindViewModel.ConnectionKind)
                    {
                        case EConnectionKind.V25_COM:
                            ((LeastRecentUsedV25COMViewModel)value).WriteToCurrentConfig(dataSourceConfig.V25_COM_Config.CurrentConfig);
                            break;
                        case EConnectionKind.V25_Bluetooth:
                            ((LeastRecentUsedV25BluetoothViewModel)value).WriteToCurrentConfig(dataSourceConfig.V25_Bluetooth_Config.CurrentConfig);
                            break;
                        case EConnectionKind.V25_TCP:
                            ((LeastRecentUsedV25TCPViewModel)value).WriteToCurrentConfig(dataSourceConfig.V25_TCP_Config.CurrentConfig);
                            break;
                        case EConnectionKind.Modbus_COM:
                            ((LeastRecentUsedModbusCOMViewModel)value).WriteToCurrentConfig(dataSourceConfig.ModbusConfig.Modbus_COM_Config.CurrentConfig);
                            break;
                        case EConnectionKind.Modbus_TCP:
                            ((LeastRecentUsedModbusTCPViewModel)value).WriteToCurrentConfig(dataSourceConfig.ModbusConfig.Modbus_TCP_Config.CurrentConfig);
                            break;
                        case EConnectionKind.ARM_TCP:
                            ((LeastRecentUsedArmTCPViewModel)value).WriteToCurrentConfig(dataSourceConfig.Arm_TCP_Config.CurrentConfig);
                            break;
                    }

                    if (LeastRecentlyUsedDeviceSelected != null)
                    {
                        // value.Id is the stored list index; for example, the newest of three
                        // stored entries has Id 2.
                        LeastRecentlyUsedDeviceSelected(this, new LeastRecentlyUsedDeviceSelectedEventArgs(value.Id));
                    }
                }

                // Runs whether or not the close succeeded, clearing the selection and rebuilding
                // the current kind's collection.
                ResetList();

                IsLRUOpen = false;
            }
        }

        /// <summary>
        /// Records the current kind's active settings as the newest recent entry, tagged with the
        /// serial number from currentSetup when one is available. It then refreshes the visible
        /// list and raises LRUChanged. For an unknown kind it returns from inside the using block:
        /// the scope is still disposed, but nothing is refreshed or signalled.
        /// </summary>
        public void UpdateLRUConfig(DataSetViewModel currentSetup)
        {
            // All stored-list edits happen inside this scope; the collections are rebuilt only
            // after it is disposed.
            using (ConfigManager.SuspendChangeNotifications(false))
            {
                switch (ConnectionKindViewModel.ConnectionKind)
                {
                    case EConnectionKind.V25_COM:
                        AddRecentUsedV25COMDevice(currentSetup);
                        break;
                    case EConnectionKind.V25_Bluetooth:
                        AddRecentUsedV25BluetoothDevice(currentSetup);
                        break;
                    case EConnectionKind.V25_TCP:
                        AddRecentUsedV25TCPDevice(currentSetup);
                        break;
                    case EConnectionKind.Modbus_COM:
                        AddRecentUsedModbusCOMDevice(currentSetup);
                        break;
                    case EConnectionKind.Modbus_TCP:
                        AddRecentUsedModbusTCPDevice(currentSetup);
                        break;
                    case EConnectionKind.ARM_TCP:
                        AddRecentUsedArmTCPDevice(currentSetup);
                        break;
                    default:
                        return;
                }
            }

            UpdateLRULists(false);
            SignalLRUChanged();
        }

        /// <summary>
        /// Rebuilds collections from the stored config: all six when updateAll is true (here only
        /// at construction), otherwise just the current kind's collection. IsLRUFilled is raised
        /// afterwards in both cases because emptiness may have changed.
        /// </summary>
        public void UpdateLRULists(Boolean updateAll)
        {
            if (updateAll)
            {
                UpdateLRUListV25COM();
                UpdateLRUListV25Bluetooth();
                UpdateLRUListV25TCP();
                UpdateLRUListModbusCOM();
                UpdateLRUListModbusTCP();
                UpdateLRUListArmTCP();
            }
            else
            {
                switch (ConnectionKindViewModel.ConnectionKind)
                {
                    case EConnectionKind.V25_COM:
                        UpdateLRUListV25COM();
                        break;
                    case EConnectionKind.V25_Bluetooth:
                        UpdateLRUListV25Bluetooth();
                        break;
                    case EConnectionKind.V25_TCP:
                        UpdateLRUListV25TCP();
                        break;
                    case EConnectionKind.Modbus_COM:
                        UpdateLRUListModbusCOM();
                        break;
                    case EConnectionKind.Modbus_TCP:
                        UpdateLRUListModbusTCP();
                        break;
                    case EConnectionKind.ARM_TCP:
                        UpdateLRUListArmTCP();
                        break;
                }
            }

            OnPropertyChanged(() => IsLRUFilled);
        }

        public event EventHandler<LeastRecentlyUsedDeviceSelectedEventArgs> LeastRecentlyUsedDeviceSelected;
        public event EventHandler<EventArgs> Close;
        public event EventHandler<EventArgs> LRUChanged;

        public ICommand ClearLRUCommand { get; private set; }

        /// <summary>
        /// Collections for every kind are already loaded, so a kind change only needs IsLRUFilled
        /// re-evaluated.
        /// </summary>
        private void ConnectionKindViewModel_ConnectionKindChanged(object sender, ConnectionKindChangedEventArgs e)
        {
            OnPropertyChanged(() => IsLRUFilled);
        }

        /// <summary>
        /// Empties the stored list of the current kind only; other kinds keep their entries. The
        /// command parameter is not read. ResetList then rebuilds the now empty collection and
        /// raises LRUChanged.
        /// </summary>
        private void OnClearLRU(object paramter)
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;

            switch (ConnectionKindViewModel.ConnectionKind)
            {
                case EConnectionKind.V25_COM:
                    dataSourceConfig.V25_COM_Config.ClearLRUs();
                    break;
                case EConnectionKind.V25_Bluetooth:
                    dataSourceConfig.V25_Bluetooth_Config.ClearLRUs();
                    break;
                case EConnectionKind.V25_TCP:
                    dataSourceConfig.V25_TCP_Config.ClearLRUs();
                    break;
                case EConnectionKind.Modbus_COM:
                    dataSourceConfig.ModbusConfig.Modbus_COM_Config.ClearLRUs();
                    break;
                case EConnectionKind.Modbus_TCP:
                    dataSourceConfig.ModbusConfig.Modbus_TCP_Config.ClearLRUs();
                    break;
                case EConnectionKind.ARM_TCP:
                    dataSourceConfig.Arm_TCP_Config.ClearLRUs();
                    break;
            }

            ResetList();

            IsLRUOpen = false;
        }

        /// <summary>
        /// Drops the selection through the field rather than the setter. It then rebuilds the
        /// current kind's collection from config and notifies both bindings and LRUChanged
        /// listeners.
        /// </summary>
        private void ResetList()
        {
            m_SelectedLRU = null;
            UpdateLRULists(false);
            OnPropertyChanged(() => SelectedLRU);
            SignalLRUChanged();
        }

        /// <summary>
        /// Move-to-end logic shared by all six Add methods. An existing entry with the same port,
        /// baud rate, stop bits and parity is deleted, and a fresh entry is added from the current
        /// settings. If the list then exceeds MaxLRUs, index 0, treated as the oldest entry, is
        /// deleted. Example: 20 entries with the device already present gives 19 after the delete
        /// and 20 after the add, so no trim.
        /// </summary>
        private static void AddRecentUsedV25COMDevice(DataSetViewModel currentSetup)
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IV25_COM_Config config = dataSourceConfig.V25_COM_Config;
            IV25_COM currentConfig = config.CurrentConfig;

            // Matching uses the private Equals overload for ICOMConfig, not object equality. Only
            // the first match is deleted.
            IV25_COM_LRUEntry oldLRU = config.LRUs.FirstOrDefault(oneElem => Equals(oneElem.V25_COM.COMConfig, currentConfig.COMConfig));

            if (oldLRU != null)
            {
                config.DeleteLRU(oldLRU);
            }

            IV25_COM_LRUEntry lru = config.AddNewLRU();
            lru.V25_COM.Initialize(currentConfig);
            // When no setup or logic setup is available, the new entry keeps its default serial
            // number.
            SetRecentUsedDeviceInfos(lru.LRUDeviceInfo, currentSetup);

            // Exactly one entry was added, so one delete restores the bound when the list was
            // within it before.
            if (config.LRUs.Count > MaxLRUs)
            {
                config.DeleteLRU(config.LRUs[0]);
            }
        }

        private static void AddRecentUsedV25BluetoothDevice(DataSetViewModel currentSetup)
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IV25_Bluetooth_Config config = dataSourceConfig.V25_Bluetooth_Config;
            IV25_Bluetooth currentConfig = config.CurrentConfig;

            // Bluetooth entries are matched on their COM settings, like the COM list.
            IV25_Bluetooth_LRUEntry oldLRU = config.LRUs.FirstOrDefault(oneElem => Equals(oneElem.V25_Bluetooth.COMConfig, currentConfig.COMConfig));

            if (oldLRU != null)
            {
                config.DeleteLRU(oldLRU);
            }

            IV25_Bluetooth_LRUEntry lru = config.AddNewLRU();
            lru.V25_Bluetooth.Initialize(currentConfig);
            SetRecentUsedDeviceInfos(lru.LRUDeviceInfo, currentSetup);

            if (config.LRUs.Count > MaxLRUs)
            {
                config.DeleteLRU(config.LRUs[0]);
            }
        }

        private static void AddRecentUsedV25TCPDevice(DataSetViewModel currentSetup)
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IV25_TCP_Config config = dataSourceConfig.V25_TCP_Config;
            IV25_TCP currentConfig = config.CurrentConfig;

            // TCP entries match on IP and port only.
            IV25_TCP_LRUEntry oldLRU = config.LRUs.FirstOrDefault(oneElem => Equals(oneElem.V25_TCP.TCPConfig, currentConfig.TCPConfig));

            if (oldLRU != null)
            {
                config.DeleteLRU(oldLRU);
            }

            IV25_TCP_LRUEntry lru = config.AddNewLRU();
            lru.V25_TCP.Initialize(currentConfig);
            SetRecentUsedDeviceInfos(lru.LRUDeviceInfo, currentSetup);

            if (config.LRUs.Count > MaxLRUs)
            {
                config.DeleteLRU(config.LRUs[0]);
            }
        }

        private static void AddRecentUsedModbusCOMDevice(DataSetViewModel currentSetup)
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IModbus_COM_Config config = dataSourceConfig.ModbusConfig.Modbus_COM_Config;
            IModbus_COM currentConfig = config.CurrentConfig;

            // Modbus entries match only when both the serial settings and the per-channel column
            // counts agree. The same port with a different column layout therefore becomes a
            // separate entry.
            IModbus_COM_LRUEntry oldLRU = config.LRUs.FirstOrDefault(oneElem => Equals(oneElem.Modbus_COM.COMConfig, currentConfig.COMConfig) &&
                                                                                Equals(oneElem.Modbus_COM.ModbusColumns, currentConfig.ModbusColumns));

            if (oldLRU != null)
            {
                config.DeleteLRU(oldLRU);
            }

            IModbus_COM_LRUEntry lru = config.AddNewLRU();
            lru.Modbus_COM.Initialize(currentConfig);
            SetRecentUsedDeviceInfos(lru.LRUDeviceInfo, currentSetup);

            if (config.LRUs.Count > MaxLRUs)
            {
                config.DeleteLRU(config.LRUs[0]);
            }
        }

        private static void AddRecentUsedModbusTCPDevice(DataSetViewModel currentSetup)
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IModbus_TCP_Config config = dataSourceConfig.ModbusConfig.Modbus_TCP_Config;
            IModbus_TCP currentConfig = config.CurrentConfig;

            IModbus_TCP_LRUEntry oldLRU = config.LRUs.FirstOrDefault(oneElem => Equals(oneElem.Modbus_TCP.TCPConfig, currentConfig.TCPConfig) &&
                                                                                Equals(oneElem.Modbus_TCP.ModbusColumns, currentConfig.ModbusColumns));

            if (oldLRU != null)
            {
                config.DeleteLRU(oldLRU);
            }

            IModbus_TCP_LRUEntry lru = config.AddNewLRU();
            lru.Modbus_TCP.Initialize(currentConfig);
            SetRecentUsedDeviceInfos(lru.LRUDeviceInfo, currentSetup);

            if (config.LRUs.Count > MaxLRUs)
            {
                config.DeleteLRU(config.LRUs[0]);
            }
        }

        private static void AddRecentUsedArmTCPDevice(DataSetViewModel currentSetup)
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IArm_TCP_Config config = dataSourceConfig.Arm_TCP_Config;
            IArm_TCP currentConfig = config.CurrentConfig;

            // Arm entries match on IP and port only, as V25 TCP entries do.
            IArm_TCP_LRUEntry oldLRU = config.LRUs.FirstOrDefault(oneElem => Equals(oneElem.Arm_TCP.TCPConfig, currentConfig.TCPConfig));

            if (oldLRU != null)
            {
                config.DeleteLRU(oldLRU);
            }

            IArm_TCP_LRUEntry lru = config.AddNewLRU();
            lru.Arm_TCP.Initialize(currentConfig);
            SetRecentUsedDeviceInfos(lru.LRUDeviceInfo, currentSetup);

            if (config.LRUs.Count > MaxLRUs)
            {
                config.DeleteLRU(config.LRUs[0]);
            }
        }

        /// <summary>
        /// Walks the stored list from last to first, so the newest entry is shown first, and gives
        /// each view model its stored index as Id. Example: three stored entries produce view
        /// models with Ids 2, 1, 0 in that order. An empty stored list leaves the collection empty.
        /// The other five Update methods follow the same pattern.
        /// </summary>
        private void UpdateLRUListV25COM()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IV25_COM_Config config = dataSourceConfig.V25_COM_Config;
            LRUV25COM.Clear();

            for (int index = config.LRUs.Count - 1; index >= 0; index--)
            {
                var viewModel = new LeastRecentUsedV25COMViewModel(index, config.LRUs[index]);
                LRUV25COM.Add(viewModel);
            }
        }

        private void UpdateLRUListV25Bluetooth()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IV25_Bluetooth_Config config = dataSourceConfig.V25_Bluetooth_Config;
            LRUV25Bluetooth.Clear();

            for (int index = config.LRUs.Count - 1; index >= 0; index--)
            {
                var viewModel = new LeastRecentUsedV25BluetoothViewModel(index, config.LRUs[index]);
                LRUV25Bluetooth.Add(viewModel);
            }
        }

        private void UpdateLRUListV25TCP()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IV25_TCP_Config config = dataSourceConfig.V25_TCP_Config;
            LRUV25TCP.Clear();

            for (int index = config.LRUs.Count - 1; index >= 0; index--)
            {
                var viewModel = new LeastRecentUsedV25TCPViewModel(index, config.LRUs[index]);
                LRUV25TCP.Add(viewModel);
            }
        }

        private void UpdateLRUListModbusCOM()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IModbus_COM_Config config = dataSourceConfig.ModbusConfig.Modbus_COM_Config;
            LRUModbusCOM.Clear();

            for (int index = config.LRUs.Count - 1; index >= 0; index--)
            {
                var viewModel = new LeastRecentUsedModbusCOMViewModel(index, config.LRUs[index]);
                LRUModbusCOM.Add(viewModel);
            }
        }

        private void UpdateLRUListModbusTCP()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IModbus_TCP_Config config = dataSourceConfig.ModbusConfig.Modbus_TCP_Config;
            LRUModbusTCP.Clear();

            for (int index = config.LRUs.Count - 1; index >= 0; index--)
            {
                var viewModel = new LeastRecentUsedModbusTCPViewModel(index, config.LRUs[index]);
                LRUModbusTCP.Add(viewModel);
            }
        }

        private void UpdateLRUListArmTCP()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            IArm_TCP_Config config = dataSourceConfig.Arm_TCP_Config;
            LRUArmTCP.Clear();

            for (int index = config.LRUs.Count - 1; index >= 0; index--)
            {
                var viewModel = new LeastRecentUsedArmTCPViewModel(index, config.LRUs[index]);
                LRUArmTCP.Add(viewModel);
            }
        }

        /// <summary>
        /// Copies the connected device's serial number into the entry. A null setup or a null
        /// LogicSetup leaves the entry without it instead of failing; deeper members are not
        /// checked for null.
        /// </summary>
        private static void SetRecentUsedDeviceInfos(ILRUDeviceInfo deviceInfo, DataSetViewModel currentSetup)
        {
            if (currentSetup == null)
            {
                return;
            }

            ILogicSetup logicSetup = currentSetup.DataSet.LogicSetup;

            if (logicSetup == null)
            {
                return;
            }

            deviceInfo.SerialNumber = logicSetup.GlobalSettings.DeviceDescription.SerialNumber.Value;
        }

        /// <summary>
        /// Returns true at once when no device data is loaded, without raising Close. Otherwise
        /// Close is raised only after the data allows discarding, and before the caller writes the
        /// new settings.
        /// </summary>
        private Boolean TryClose()
        {
            if (!m_Connection.HasDeviceData)
            {
                return true;
            }

            Boolean canClose = CanClose();

            if (!canClose)
            {
                return false;
            }

            if (Close != null)
            {
                Close(this, EventArgs.Empty);
            }

            return true;
        }

        /// <summary>
        /// With no data loaded, closing is allowed; otherwise the answer comes from the loaded
        /// device data's AllowDiscard.
        /// </summary>
        private Boolean CanClose()
        {
            if (!m_Connection.HasDeviceData)
            {
                return true;
            }

            return m_Connection.DeviceData.AllowDiscard();
        }

        /// <summary>
        /// These static overloads take precedence over object.Equals for the typed arguments in the
        /// lambdas above. Serial settings are equal when port, baud rate, stop bits and parity all
        /// match. Both arguments must be non-null.
        /// </summary>
        private static Boolean Equals(ICOMConfig config1, ICOMConfig config2)
        {
            return config1.Port == config2.Port && config1.Baudrate == config2.Baudrate && config1.StopBits == config2.StopBits && config1.Parity == config2.Parity;
        }

        /// <summary>
        /// TCP settings are equal when IP and port both compare equal with ==.
        /// </summary>
        private static Boolean Equals(ITCPConfig config1, ITCPConfig config2)
        {
            return config1.IP == config2.IP && config1.Port == config2.Port;
        }

        /// <summary>
        /// Column configs are compared by their summary strings, so only the per-channel column
        /// counts matter. Two layouts that each have two columns on one channel and one on another
        /// count as equal, even if the columns differ otherwise.
        /// </summary>
        private static Boolean Equals(IModbusColumnsConfig columns1, IModbusColumnsConfig columns2)
        {
            string summary1 = LeastRecentUsedDeviceViewModel.GetModbusColumnSummary(columns1);
            string summary2 = LeastRecentUsedDeviceViewModel.GetModbusColumnSummary(columns2);

            return summary1 == summary2;
        }

        /// <summary>
        /// Raised after each stored-list change made here: adding a recent device, clearing a list
        /// and the reset after a selection.
        /// </summary>
        private void SignalLRUChanged()
        {
            if (LRUChanged == null)
            {
                return;
            }

            LRUChanged(this, EventArgs.Empty);
        }
    }
}
