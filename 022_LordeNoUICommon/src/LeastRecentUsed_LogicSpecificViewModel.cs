/*
 * Display and restore wrappers for saved device connections: V2.5 over Bluetooth and TCP, Modbus
 * over COM and TCP, and Arm over TCP. Each constructor passes its id and the entry's LRUDeviceInfo
 * to the base class and keeps the entry's protocol-specific settings in Config. The getters read
 * through Config on every call so the view can show them. WriteToCurrentConfig copies the saved
 * settings into the live configuration object that the caller passes in.
 */
using System.IO.Ports;

using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    #region V2.5

    /// <summary>
    /// The Bluetooth entry carries COM port settings, and WriteToCurrentConfig restores only those.
    /// </summary>
    public class LeastRecentUsedV25BluetoothViewModel : LeastRecentUsedDeviceViewModel
    {
        public LeastRecentUsedV25BluetoothViewModel(int id, IV25_Bluetooth_LRUEntry lruConfig)
            : base(id, lruConfig.LRUDeviceInfo)
        {
            Config = lruConfig.V25_Bluetooth;
        }

        public IV25_Bluetooth Config { get; private set; }

        /// <summary>
        /// These getters have no setters or change notifications; they read Config afresh each time
        /// the view asks.
        /// </summary>
        public string Port { get { return Config.COMConfig.Port; } }
        public int Baudrate { get { return Config.COMConfig.Baudrate; } }
        public StopBits StopBits { get { return Config.COMConfig.StopBits; } }
        public Parity Parity { get { return Config.COMConfig.Parity; } }

        public void WriteToCurrentConfig(IV25_Bluetooth currentConfig)
        {
            currentConfig.COMConfig.Initialize(Config.COMConfig);
        }
    }

    public class LeastRecentUsedV25TCPViewModel : LeastRecentUsedDeviceViewModel
    {
        public LeastRecentUsedV25TCPViewModel(int id, IV25_TCP_LRUEntry lruConfig)
            : base(id, lruConfig.LRUDeviceInfo)
        {
            Config = lruConfig.V25_TCP;
        }

        public IV25_TCP Config { get; private set; }

        public string IP { get { return Config.TCPConfig.IP; } }
        public int Port { get { return Config.TCPConfig.Port; } }

        /// <summary>
        /// Restores only the TCPConfig block, nothing else of the saved entry.
        /// </summary>
        public void WriteToCurrentConfig (IV25_TCP currentConfig)
        {
            currentConfig.TCPConfig.Initialize(Config.TCPConfig);
        }
    }
    #endregion

    #region Modbus
    public class LeastRecentUsedModbusCOMViewModel : LeastRecentUsedDeviceViewModel
    {
        public LeastRecentUsedModbusCOMViewModel(int id, IModbus_COM_LRUEntry lruConfig)
            : base(id, lruConfig.LRUDeviceInfo)
        {
            Config = lruConfig.Modbus_COM;
        }

        public IModbus_COM Config { get; private set; }

        public string Port { get { return Config.COMConfig.Port; } }
        public int Baudrate { get { return Config.COMConfig.Baudrate; } }
        public StopBits StopBits { get { return Config.COMConfig.StopBits; } }
        public Parity Parity { get { return Config.COMConfig.Parity; } }
        public int SlaveID { get { return Config.SlaveID; } }
        public int ScanRate { get { return Config.ScanRateMilliseconds; } }
        /// <summary>
        /// The summary text is built by the base class from the saved Modbus columns.
        /// </summary>
        public string ColumnsSummary { get { return GetModbusColumnSummary(Config.ModbusColumns); } }

        /// <summary>
        /// Copies five things in turn: COM settings, columns, timing, scan rate and slave id;
        /// timing is restored even though no getter here shows it.
        /// </summary>
        public void WriteToCurrentConfig(IModbus_COM currentConfig)
        {
            currentConfig.COMConfig.Initialize(Config.COMConfig);
            currentConfig.ModbusColumns.Initialize(Config.ModbusColumns);
            currentConfig.ModbusTiming.Initialize(Config.ModbusTiming);
            currentConfig.ScanRateMilliseconds = Config.ScanRateMilliseconds;
            currentConfig.SlaveID = Config.SlaveID;
        }
    }

    public class LeastRecentUsedModbusTCPViewModel : LeastRecentUsedDeviceViewModel
    {
        public LeastRecentUsedModbusTCPViewModel(int id, IModbus_TCP_LRUEntry lruConfig)
            : base(id, lruConfig.LRUDeviceInfo)
        {
            Config = lruConfig.Modbus_TCP;
        }

        public IModbus_TCP Config { get; private set; }

        public string IP { get { return Config.TCPConfig.IP; } }
        public int Port { get { return Config.TCPConfig.Port; } }
        public int SlaveID { get { return Config.SlaveID; } }
        public int ScanRate { get { return Config.ScanRateMilliseconds; } }
        public string ColumnsSummary { get { return GetModbusColumnSummary(Config.ModbusColumns); } }

        /// <summary>
        /// Does the same copy as the COM variant, with TCPConfig in place of COMConfig.
        /// </summary>
        public void WriteToCurrentConfig(IModbus_TCP currentConfig)
        {
            currentConfig.TCPConfig.Initialize(Config.TCPConfig);
            currentConfig.ModbusColumns.Initialize(Config.ModbusColumns);
            currentConfig.ModbusTiming.Initialize(Config.ModbusTiming);
            currentConfig.ScanRateMilliseconds = Config.ScanRateMilliseconds;
            currentConfig.SlaveID = Config.SlaveID;
        }
    }
    #endregion

    #region ARM
    public class LeastRecentUsedArmTCPViewModel : LeastRecentUsedDeviceViewModel
    {
        public LeastRecentUsedArmTCPViewModel(int id, IArm_TCP_LRUEntry lruConfig)
            : base(id, lruConfig.LRUDeviceInfo)
        {
            Config = lruConfig.Arm_TCP;
        }

        public IArm_TCP Config { get; private set; }

        public string IP { get { return Config.TCPConfig.IP; } }
        public int Port { get { return Config.TCPConfig.Port; } }
        public int ScanRate { get { return Config.ScanRateMilliseconds; } }

        /// <summary>
        /// Restores TCPConfig and the scan rate; this Arm entry exposes no slave id or Modbus
        /// columns.
        /// </summary>
        public void WriteToCurrentConfig(IArm_TCP currentConfig)
        {
            currentConfig.TCPConfig.Initialize(Config.TCPConfig);
            currentConfig.ScanRateMilliseconds = Config.ScanRateMilliseconds;
        }
    }
    #endregion
}
