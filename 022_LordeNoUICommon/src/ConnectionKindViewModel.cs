/*
 * Holds the user's choice between a file source and a device source and, for a device, a two-level
 * kind (device family, then transport). It combines these into one EConnectionKind that is
 * announced through ConnectionKindChanged. Changing any of the three selections first calls
 * TryClose. If the loaded device data refuses to be discarded, the change is dropped and the old
 * value is re-announced asynchronously. The level 1 choice decides which level 2 options exist,
 * and GetDeviceConnectionKind maps the pair to a kind; a file source always yields None.
 * ReadFromConfiguration and WriteToConfiguration move the state to and from
 * CurrentConfig.DataSourceConfig.
 */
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
    public class ConnectionKindViewModel : ViewModelBase
    {
        /// <summary>
        /// Derived from the other selections: None whenever the file source is chosen, otherwise
        /// the GetDeviceConnectionKind result for the level 1 and level 2 pair.
        /// </summary>
        private EConnectionKind m_ConnectionKind;
        private FileOrDeviceSelection m_FileOrDeviceSelection;
        private EDeviceConnectionKindLevel1 m_DeviceLevel1Kind;
        private EDeviceConnectionKindLevel2 m_DeviceLevel2Kind;

        private ConnectionViewModel m_Connection;

        public ConnectionKindViewModel(ConnectionViewModel connection)
            : base("")
        {
            m_Connection = connection;
            // Lets a connection reaching a transmitter state switch the selection from File to
            // Device.
            m_Connection.ConnectionStateChanged += ConnectionOnConnectionStateChanged;
            DeviceLevel2Kinds = new ObservableCollection<EDeviceConnectionKindLevel2>();
            //none is the default connection kind, when the user restarts lordeno
            m_ConnectionKind = EConnectionKind.None;
        }

        private void ConnectionOnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs connectionStateChangedEventArgs)
        {
            // Only the four transmitter states listed in IsDeviceConnectionState trigger the
            // switch.
            if (!IsDeviceConnectionState(connectionStateChangedEventArgs.NewState))
            {
                return;
            }
            // Nothing happens when Device is already selected.
            if (m_FileOrDeviceSelection!=FileOrDeviceSelection.File)
            {
                return;
            }
            // The field is written directly, so TryClose is skipped: no discard check runs and
            // Close is not raised.
            m_FileOrDeviceSelection = FileOrDeviceSelection.Device;
            OnPropertyChanged(() => FileOrDeviceSelection);

            // The kind comes from the connection model, not from GetDeviceConnectionKind, so the
            // level 1 and level 2 selections are left as they were.
            ConnectionKind = m_Connection.Model.ConnectionKind;
        }

        private static bool IsDeviceConnectionState(ELogicConnectionState state)
        {
            return new ELogicConnectionState[]
            {
                ELogicConnectionState.TransmitterIdle,
                ELogicConnectionState.TransmitterBusy,
                ELogicConnectionState.TransmitterMonitorStarting,
                ELogicConnectionState.TransmitterMonitorRunning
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
                // Raised only on a real change, after the property notification.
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
                // On success, TryClose may already have raised Close before the new value is
                // stored.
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
                    // Choosing File resets the kind to None while keeping the level 1 and level 2
                    // fields, so a later switch back to Device restores them.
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
                // The options must be rebuilt before the current level 2 value is checked against
                // them.
                SetDeviceLevel2Kinds();
                //chose the first kind, if the selected is not available anymore
                if (!DeviceLevel2Kinds.Contains(m_DeviceLevel2Kind))
                {
                    // For example, with Bluetooth selected, switching to GalriroX2 yields the
                    // options [USB, TCP], so Bluetooth falls back to USB; TCP would have been
                    // kept.
                    m_DeviceLevel2Kind = DeviceLevel2Kinds[0];
                }
                // The field is written directly so that a second TryClose is not run. The
                // notification is raised even when level 2 did not change.
                OnPropertyChanged(() => DeviceLevel2Kind);
                ConnectionKind = GetDeviceConnectionKind();
            }
        }

        public IEnumerable<EDeviceConnectionKindLevel1> DeviceLevel1Kinds
        {
            get
            {
                // A new list is built on every read.
                List<EDeviceConnectionKindLevel1> retValue = new List<EDeviceConnectionKindLevel1>()
                {
                    EDeviceConnectionKindLevel1.Galriro,
                    EDeviceConnectionKindLevel1.GalriroX2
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

                // Stored only after TryClose allowed the change, then the combined kind is
                // recomputed.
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

            // Fields are set directly, so loading the configuration never calls TryClose or raises
            // Close.
            m_FileOrDeviceSelection = dataSourceConfig.IsFileSourceSelected ? FileOrDeviceSelection.File : FileOrDeviceSelection.Device;
            OnPropertyChanged(() => FileOrDeviceSelection);

            m_DeviceLevel1Kind = dataSourceConfig.ConnectionKindLevel1;
            OnPropertyChanged(() => DeviceLevel1Kind);
            SetDeviceLevel2Kinds();
            m_DeviceLevel2Kind = dataSourceConfig.ConnectionKindLevel2;
            //chose the first kind, if the selected is not available anymore
            if (!DeviceLevel2Kinds.Contains(m_DeviceLevel2Kind))
            {
                // Same fallback as in the DeviceLevel1Kind setter when the stored level 2 value
                // does not belong to the stored level 1.
                m_DeviceLevel2Kind = DeviceLevel2Kinds[0];
            }

            OnPropertyChanged(() => DeviceLevel2Kind);

            // Unlike the ConnectionKind setter, ConnectionKindChanged is raised here even when the
            // kind did not change.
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
            // The file source is stored as ConnectionKind being None, so a device pair that maps
            // to None is also saved as a file source.
            dataSourceConfig.IsFileSourceSelected = ConnectionKind == EConnectionKind.None;
        }

        /// <summary>
        /// Raised by TryClose once the device data has allowed the discard.
        /// </summary>
        public event EventHandler<System.EventArgs> Close;

        public event EventHandler<ConnectionKindChangedEventArgs> ConnectionKindChanged;

        private bool TryClose()
        {
            // Without device data there is nothing to discard: the change is allowed and Close is
            // not raised.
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
            // The device data decides whether its contents may be discarded; false blocks the
            // selection change.
            return m_Connection.DeviceData.AllowDiscard();
        }

        private EConnectionKind GetDeviceConnectionKind()
        {
            // For example, Galriro with Modbus_RTU maps to Modbus_COM, while GalriroX2 with COM
            // has no case and maps to None.
            switch (DeviceLevel1Kind)
            {
                case EDeviceConnectionKindLevel1.Galriro:
                    switch (DeviceLevel2Kind)
                    {
                        case EDeviceConnectionKindLevel2.COM:
                            return EConnectionKind.V25_COM;
                        case EDeviceConnectionKindLevel2.Bluetooth:
                            return EConnectionKind.V25_Bluetooth;
                        case EDeviceConnectionKindLevel2.TCP:
                            return EConnectionKind.V25_TCP;
                        case EDeviceConnectionKindLevel2.Modbus_RTU:
                            return EConnectionKind.Modbus_COM;
                        case EDeviceConnectionKindLevel2.Modbus_TCP:
                            return EConnectionKind.Modbus_TCP;
                    }
                    return EConnectionKind.None;
                case EDeviceConnectionKindLevel1.GalriroX2:
                    switch (DeviceLevel2Kind)
                    {
                        case EDeviceConnectionKindLevel2.USB:
                            return EConnectionKind.ARM_USB;
                        case EDeviceConnectionKindLevel2.TCP:
                            return EConnectionKind.ARM_TCP;
                    }
                    return EConnectionKind.None;
                default:
                    return EConnectionKind.None;
            }
        }

        /// <summary>
        /// Rebuilds the level 2 options for the current level 1 kind: the older devices connect by
        /// COM, Bluetooth, TCP or Modbus, the X2 devices by USB or TCP.
        /// </summary>
        private void SetDeviceLevel2Kinds()
        {
            DeviceLevel2Kinds.Clear();
            switch (DeviceLevel1Kind)
            {
                case EDeviceConnectionKindLevel1.Galriro:
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.COM);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Bluetooth);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.TCP);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Modbus_RTU);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.Modbus_TCP);
                    break;
                case EDeviceConnectionKindLevel1.GalriroX2:
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.USB);
                    DeviceLevel2Kinds.Add(EDeviceConnectionKindLevel2.TCP);
                    break;
            }
        }

        /// <summary>
        /// These three helpers only raise the change notification for one property; none of them
        /// touches a field or calls TryClose.
        /// </summary>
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
