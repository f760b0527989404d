using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// The USB devices connected to this computer; selecting one asks to connect to it.
    /// </summary>
    public class USBConnectListViewModel : ViewModelBase
    {
        private IUSBDevice m_SelectedDevice;

        public USBConnectListViewModel()
            : base(string.Empty)
        {
            Devices = new ObservableCollection<IUSBDevice>();
        }

        public event EventHandler<USBConnectSelectedEventArgs> USBDeviceSelected;

        public ObservableCollection<IUSBDevice> Devices { get; private set; }

        public IUSBDevice SelectedDevice
        {
            get { return m_SelectedDevice; }
            set
            {
                if (value == m_SelectedDevice)
                    return;
                m_SelectedDevice = value;
                OnPropertyChanged(() => SelectedDevice);

                if (value != null && USBDeviceSelected != null)
                    USBDeviceSelected(this, new USBConnectSelectedEventArgs(value.DeviceName));
            }
        }

        public void SetUSBDevices(IEnumerable<IUSBDevice> devices)
        {
            Devices.Clear();
            foreach (var device in devices ?? Enumerable.Empty<IUSBDevice>())
            {
                Devices.Add(device);
            }
        }
    }

    /// <summary>
    /// Shows the counters of a running monitoring; follows their changes until Uninitialize.
    /// </summary>
    public class MonitoringStatisticsViewModel : ViewModelBase
    {
        private readonly IMonitoringStatistics m_Statistics;

        public MonitoringStatisticsViewModel(IMonitoringStatistics statistics)
            : base(string.Empty)
        {
            m_Statistics = statistics;
            m_Statistics.Changed += Statistics_Changed;
        }

        public uint ReadDataPoints { get { return m_Statistics.ReadDataPoints; } }
        public uint FakedDataPoints { get { return m_Statistics.FakedDataPoints; } }
        public bool IsFakedDataPointsSupported { get { return m_Statistics.IsFakedDataPointsSupported; } }
        public uint ReadErrors { get { return m_Statistics.ReadErrors; } }
        public uint LastScanElapsed { get { return m_Statistics.LastScanElapsed; } }
        public bool IsLastScanElapsedSupported { get { return m_Statistics.IsLastScanElapsedSupported; } }
        public uint Retriggers { get { return m_Statistics.Retriggers; } }

        public void Uninitialize()
        {
            m_Statistics.Changed -= Statistics_Changed;
        }

        private void Statistics_Changed(object sender, EventArgs e)
        {
            BeginInvoke(OnPropertyChangedAll);
        }
    }

    /// <summary>
    /// A place the setup can be sent to (device, simulation or file).
    /// </summary>
    public class SendSetupTargetViewModel : ViewModelBase
    {
        public SendSetupTargetViewModel(ISendSetupTarget sendSetupTarget)
            : base(sendSetupTarget.Name)
        {
            SendSetupTarget = sendSetupTarget;
        }

        public ISendSetupTarget SendSetupTarget { get; private set; }

        public string Name
        {
            get { return SendSetupTarget.Name; }
        }

        public ESendSetupTargetType Type
        {
            get { return SendSetupTarget.Type; }
        }
    }

    /// <summary>
    /// A cell of the Modbus scan table: whether one quantity of one channel is read.
    /// </summary>
    public class ModbusSingleCellViewModel : ViewModelBase
    {
        private readonly Action m_UserChangedData;
        private bool m_Scan;

        public ModbusSingleCellViewModel(LordeNo.Contracts.Common.ELoggerCol loggerCol, string channel, Action userChangedData)
            : base(string.Empty)
        {
            LoggerCol = loggerCol;
            Channel = channel;
            m_UserChangedData = userChangedData;
        }

        public LordeNo.Contracts.Common.ELoggerCol LoggerCol { get; private set; }

        public string Channel { get; private set; }

        /// <summary>
        /// A change by the user is passed on to the row and the table.
        /// </summary>
        public bool Scan
        {
            get { return m_Scan; }
            set
            {
                if (value == m_Scan)
                    return;
                m_Scan = value;
                OnPropertyChanged(() => Scan);
                m_UserChangedData();
            }
        }

        /// <summary>
        /// Sets the value without telling the row and the table; the caller updates them once.
        /// </summary>
        public void SetDataFromBulkChange(bool value)
        {
            m_Scan = value;
            OnPropertyChanged(() => Scan);
        }
    }

    /// <summary>
    /// The header of one channel column of the Modbus scan table: checks or clears the whole column.
    /// </summary>
    public class ModbusChannelColumnViewModel : ViewModelBase
    {
        private readonly int m_Index;
        private readonly ModbusColumnsToScanViewModel m_Parent;

        public ModbusChannelColumnViewModel(int index, ModbusColumnsToScanViewModel parent)
            : base(parent.ChannelNames[index])
        {
            m_Index = index;
            m_Parent = parent;
        }

        public string Name
        {
            get { return m_Parent.ChannelNames[m_Index]; }
        }

        /// <summary>
        /// True or false when every cell of the column agrees, otherwise null.
        /// </summary>
        public bool? ScanAll
        {
            get
            {
                var values = m_Parent.Rows.Select(r => r.PerChannel[m_Index].Scan).Distinct().ToArray();
                return values.Length == 1 ? values[0] : (bool?)null;
            }
            set
            {
                bool newValue = value.HasValue ? value.Value : ScanAll != true;
                foreach (var row in m_Parent.Rows)
                {
                    row.PerChannel[m_Index].Scan = newValue;
                }
            }
        }

        public void UserChangedData()
        {
            OnPropertyChanged(() => ScanAll);
        }
    }
}
