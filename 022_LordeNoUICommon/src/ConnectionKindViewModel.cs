using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Definitions;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Holds the choice between file and device, plus the two-level device kind, and derives
    /// ConnectionKind from them. ConnectionKind None stands for the file source, both here and when
    /// it is written to configuration.
    /// </summary>
    public class ConnectionKindViewModel : ViewModelBase
    {
        private EConnectionKind m_ConnectionKind;
        private FileOrDeviceSelection m_FileOrDeviceSelection;
        private EDeviceConnectionKindLevel1 m_DeviceLevel1Kind;
        private EDeviceConnectionKindLevel2 m_DeviceLevel2Kind;

        private ConnectionViewModel m_Connection;

        public ConnectionKindViewModel(ConnectionViewModel connection)
            : base("")
        {
            m_Connection = connection;
            m_Connection.ConnectionStateChanged += ConnectionOnConnectionStateChanged;
            DeviceLevel2Kinds = new ObservableCollection<EDeviceConnectionKindLevel2>();
            //none is the default connection kind, when the user restarts lordeno
            m_ConnectionKind = EConnectionKind.None;
        }

        /// <summary>
        /// When a device connection comes up while File is selected, this switches the view to
        /// Device without asking to discard data. Only the states listed in IsDeviceConnectionState
        /// trigger it.
        /// </summary>
        private void ConnectionOnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs connectionStateChangedEventArgs)
        {
            if (!IsDeviceConnectionState(connectionStateChangedEventArgs.NewState))
            {
                return;
            }
            if (m_FileOrDeviceSelection!=FileOrDeviceSelection.File)
            {
                return;
            }
            // The field is set directly to bypass the setter. The setter would call TryClose and
            // recompute the kind from the level selections, but here the kind must come from the
            // live connection model instead.
            m_FileOrDeviceSelection = FileOrDeviceSelection.Device;
            OnPropertyChanged(() => FileOrDeviceSelection);

            ConnectionKind = m_Connection.Model.ConnectionKind;
        }

        private static bool IsDeviceConnectionState(ELogicConnectionState state)
        {
            return new ELogicConnectionState[]
            {
                ELogicConnectionState.CanControlUsb,
                ELogicConnectionState.IsIpConnected,
                ELogicConnectionState.IsSerialConnected,
                ELogicConnectionState.IsUsbConnected,
                ELogicConnectionState.IsBluetoothConnected,
                ELogicConnectionState.IsBluetoothLeConnected,
                ELogicConnectionState.CanControlIp,
                ELogicConnectionState.CanControlSerial,
                ELogicConnectionState.CanControlBluetooth
            }.Contains(state);
        }

        public EConnectionKind ConnectionKind
        {
            get { return m_ConnectionKind; }
            set
            {
                if (value == m_ConnectionKind)
                {
                    return;
                }
                m_ConnectionKind = value;
                OnPropertyChanged(() => ConnectionKind);
                if (ConnectionKindChanged != null)
                {
                    ConnectionKindChanged(this, new ConnectionKindChangedEventArgs(m_ConnectionKind));
                }
            }
        }

        public FileOrDeviceSelection FileOrDeviceSelection
        {
            get { return m_FileOrDeviceSelection; }
            set
            {
                if (value == m_FileOrDeviceSelection)
                {
                    return;
                }
                // Changing the source discards the loaded device data. If the user refuses, the
                // stored value stays unchanged.
                bool wasClosed = TryClose();
                if (!wasClosed)
                {
                    //has to be called async
                    BeginInvoke(() => OnPropertyChanged(() => FileOrDeviceSelection), System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }
                m_FileOrDeviceSelection = value;
                OnPropertyChanged(() => FileOrDeviceSelection);

                //forcing reset
                if (m_FileOrDeviceSelection == FileOrDeviceSelection.File)
                {
                    ConnectionKind = EConnectionKind.None;
                }
                else
                {
                    ConnectionKind = GetDeviceConnectionKind();
                }
            }
        }

        public EDeviceConnectionKindLevel1 DeviceLevel1Kind
        {
            get { return m_DeviceLevel1Kind; }
            set
            {
                if (value == m_DeviceLevel1Kind)
                {
                    return;
                }
                bool wasClosed = TryClose();
                if (!wasClosed)
                {
                    //has to be called async
                    BeginInvoke(() => OnPropertyChanged(() => DeviceLevel1Kind), System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }

                m_DeviceLevel1Kind = value;
                OnPropertyChanged(() => DeviceLevel1Kind);
                // The level 2 list depends on level 1, so it must be rebuilt before the current
                // level 2 kind is checked against it.
                SetDeviceLevel2Kinds();
                //chose the first kind, if the selected is not available anymore
                if (!DeviceLevel2Kinds.Contains(m_DeviceLevel2Kind))
                {
                    m_DeviceLevel2Kind = DeviceLevel2Kinds[0];
                }
                // Raised even when the level 2 kind is kept, because the list behind it was just
                // rebuilt.
                OnPropertyChanged(() => DeviceLevel2Kind);
                ConnectionKind = GetDeviceConnectionKind();
            }
        }

        public IEnumerable<EDeviceConnectionKindLevel1> DeviceLevel1Kinds
        {
            get
            {
                List<EDeviceConnectionKindLevel1> retValue = new List<EDeviceConnectionKindLevel1>()
                {
                    EDeviceConnectionKindLevel1.Simulator,
                    EDeviceConnectionKindLevel1.Device
                };
                return retValue;
            }
        }

        public EDeviceConnectionKindLevel2 DeviceLevel2Kind
        {
            get { return m_DeviceLevel2Kind; }
            set
            {
                if (value == m_DeviceLevel2Kind)
                {
                    return;
                }
                bool wasClosed = TryClose();
                if (!wasClosed)
                {
                    //has to be called async
                    BeginInvoke(() => OnPropertyChanged(() => DeviceLevel2Kind), System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }

                m_DeviceLevel2Kind = value;
                OnPropertyChanged(() => DeviceLevel2Kind);
                ConnectionKind = GetDeviceConnectionKind();
            }
        }

        public ObservableCollection<EDeviceConnectionKindLevel2> DeviceLevel2Kinds
        {
            get; private set;
        }

        /// <summary>
        /// Reads the configuration
        /// </summary>
        public void ReadFromConfiguration()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;

            m_FileOrDeviceSelection = dataSourceConfig.IsFileSourceSelected ? FileOrDeviceSelection.File : FileOrDeviceSelection.Device;
            OnPropertyChanged(() => FileOrDeviceSelection);

            m_DeviceLevel1Kind = dataSourceConfig.ConnectionKindLevel1;
            OnPropertyChanged(() => DeviceLevel1Kind);
            SetDeviceLevel2Kinds();
            m_DeviceLevel2Kind = dataSourceConfig.ConnectionKindLevel2;
            //chose the first kind, if the selected is not available anymore
            if (!DeviceLevel2Kinds.Contains(m_DeviceLevel2Kind))
            {
                m_DeviceLevel2Kind = DeviceLevel2Kinds[0];
            }

            OnPropertyChanged(() => DeviceLevel2Kind);

            // A file source forces None, though the stored level kinds are still restored for a
            // later switch to Device.
            m_ConnectionKind = dataSourceConfig.IsFileSourceSelected ? EConnectionKind.None : GetDeviceConnectionKind();
            OnPropertyChanged(() => ConnectionKind);
            if (ConnectionKindChanged != null)
            {
                ConnectionKindChanged(this, new ConnectionKindChangedEventArgs(m_ConnectionKind));
            }
        }

        public void WriteToConfiguration()
        {
            IDataSourceConfig dataSourceConfig = CurrentConfig.DataSourceConfig;
            dataSourceConfig.ConnectionKindLevel1 = m_DeviceLevel1Kind;
            dataSourceConfig.ConnectionKindLevel2 = m_DeviceLevel2Kind;
            // File selection is stored as "kind is None". A device pair that maps to None is
            // therefore saved as the file source.
            dataSourceConfig.IsFileSourceSelected = ConnectionKind == EConnectionKind.None;
        }

        public event EventHandler<System.EventArgs> Close;

        public event EventHandler<ConnectionKindChangedEventArgs> ConnectionKindChanged;

        /// <summary>
        /// Returns true when nothing is loaded or discarding is allowed. Close is raised only when
        /// device data existed and may be discarded.
        /// </summary>
        private bool TryClose()
        {
            if (!m_Connection.HasDeviceData)
            {
                //no work done at all
                return true;
            }
            bool canClose = CanClose();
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

        private bool CanClose()
        {
            if (!m_Connection.HasDeviceData)
            {
                return true;
            }
            return m_Connection.DeviceData.AllowDiscard();
        }

        /// <summary>
        /// Any pair not listed here maps to None, which the rest of this class treats as the file
        /// source.
        /// </summary>
        private EConnectionKind GetDeviceConnectionKind()
        {
            switch (DeviceLevel1Kind)
            {
                case EDeviceConnectionKindLevel1.Simulator:
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.Usb)
                    {
                        return EConnectionKind.SimulatorUsb;
                    }
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.Serial)
                    {
                        return EConnectionKind.SimulatorSerial;
                    }
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.Ip)
                    {
                        return EConnectionKind.SimulatorIp;
                    }
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.Reader)
                    {
                        return EConnectionKind.SimulatorReader;
                    }
                    return EConnectionKind.None;
                case EDeviceConnectionKindLevel1.Device:
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.FICommStandard)
                    {
                        return EConnectionKind.DeviceFICommStandard;
                    }
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.Serial)
                    {
                        return EConnectionKind.DeviceSerial;
                    }
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.Reader)
                    {
                        return EConnectionKind.SimulatorReader;
                    }
                    if (DeviceLevel2Kind == EDeviceConnectionKindLevel2.BluetoothLE)
                    {
                        return EConnectionKind.DeviceBluetoothLE;
                    }
                    return EConnectionKind.None;
                default:
                    return EConnectionKind.None;
            }
        }

        /// <summary>
        /// Rebuilds the level 2 options for the current level 1 kind. When CommonData.IsReader is
        /// set, Reader is left out, and so is BluetoothLE for Device.
        /// </summary>
        private void SetDeviceLevel2Kinds()
        {
            DeviceLevel2Kinds.Clear();
            switch (DeviceLevel1Kind)
            {
                case EDeviceConnectionKindLevel1.Simulator:
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Usb);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Serial);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Ip);
                    if (!CommonData.IsReader)
                    {
                        DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Reader);
                    }
                    break;
                case EDeviceConnectionKindLevel1.Device:
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.FICommStandard);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Serial);
                    if (!CommonData.IsReader)
                    {
                        DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Reader);
                        DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.BluetoothLE);
                    }
                    break;
            }
        }

        private void OnFileOrDeviceSelectionChanged()
        {
            OnPropertyChanged(() => FileOrDeviceSelection);
        }

        private void OnDeviceLevel1KindChanged()
        {
            OnPropertyChanged(() => DeviceLevel1Kind);
        }

        private void OnDeviceLevel2KindChanged()
        {
            OnPropertyChanged(() => DeviceLevel2Kind);
        }
    }
}
