// Test helper: connection settings for each connection kind, pointing at the meter stand-ins on 127.0.0.1 or at a
// COM port this machine lacks. No auto-read on connect.
using System.Collections.Generic;
using System.IO.Ports;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;

namespace LordeNo.Tests.DataProvider
{
    /// <summary>
    /// One class serves every connection kind: it implements all the sub-config interfaces, and
    /// each sub-config property returns the instance itself. The nested sealed subclasses only add
    /// the marker interface that tells the provider which kind to build.
    /// </summary>
    internal class TestSettings : IFluxusAutoReadSettings, IFluxusTcpConfig, IFluxusComConfig, IFluxusModbusTimingConfig,
                                  IFluxusModbusColumnsConfig, IFluxusModbusColumnConfig
    {
        /// <summary>
        /// Picks the subclass for the kind; port and scan rate are copied only where that kind uses
        /// them. V25_Bluetooth and any unlisted kind fall to the default branch.
        /// </summary>
        public static IConnectionSettings For(EFluxusConnectionKind kind, int port = 0, int scanRateMilliseconds = 200)
        {
            switch (kind)
            {
                case EFluxusConnectionKind.ARM_TCP: return new ArmTcp { Port = port, ScanRateMilliseconds = scanRateMilliseconds };
                case EFluxusConnectionKind.ARM_USB: return new ArmUsb();
                case EFluxusConnectionKind.Modbus_TCP: return new ModbusTcp { Port = port, ScanRateMilliseconds = scanRateMilliseconds };
                case EFluxusConnectionKind.Modbus_COM: return new ModbusCom { ScanRateMilliseconds = scanRateMilliseconds };
                case EFluxusConnectionKind.V25_TCP: return new V25Tcp { Port = port };
                case EFluxusConnectionKind.V25_COM: return new V25Com();
                default: return new V25Bluetooth();
            }
        }

        public IFluxusAutoReadSettings AutoReadSettings { get { return this; } }
        public EFluxusAutoReadOnConnect AutoReadConnect { get { return EFluxusAutoReadOnConnect.No; } }
        public EFluxusAutoReadSnaps AutoReadSnaps { get { return EFluxusAutoReadSnaps.No; } }
        public int ScanRateMilliseconds { get; set; }

        public IFluxusTcpConfig TcpConfig { get { return this; } }
        public string Host { get { return "127.0.0.1"; } }
        public int Port { get; set; }

        public IFluxusComConfig ComConfig { get { return this; } }
        string IFluxusComConfig.Port { get { return "COM250"; } }
        public int Baudrate { get { return 9600; } }
        public StopBits StopBits { get { return StopBits.Two; } }
        public Parity Parity { get { return Parity.Even; } }

        public int SlaveID { get { return 1; } }
        public IFluxusModbusTimingConfig ModbusTiming { get { return this; } }
        /// <summary>
        /// Custom timing with a 1000 ms read timeout and no retries makes a Modbus read fail after
        /// one timeout when nothing answers.
        /// </summary>
        public bool UseCustomTimingSettings { get { return true; } }
        public uint ReadTimeoutMilliseconds { get { return 1000; } }
        public uint RetryCount { get { return 0; } }
        public uint WaitToRetryMilliseconds { get { return 0; } }

        /// <summary>
        /// Modbus reads one column: the fluid temperature of channel A (registers 1000 to 1003).
        /// </summary>
        public IFluxusModbusColumnsConfig ModbusColumns { get { return this; } }
        /// <summary>
        /// The column list always holds one element, this instance, so Channel and LoggerCol below
        /// describe that single column.
        /// </summary>
        IEnumerable<IFluxusModbusColumnConfig> IFluxusModbusColumnsConfig.ModbusColumns { get { return new IFluxusModbusColumnConfig[] { this }; } }
        public string Channel { get { return "A"; } }
        public uint LoggerCol { get { return (uint)ELoggerCol.TemperatureFluid; } }

        /// <summary>
        /// Each subclass inherits every setting; the interface it adds carries no members, except
        /// IArmUsbSettings, which needs the serial number.
        /// </summary>
        private sealed class ArmTcp : TestSettings, IArmTcpSettings { }
        private sealed class ArmUsb : TestSettings, IArmUsbSettings { public string SerialNumber { get { return "0000001"; } } }
        private sealed class ModbusTcp : TestSettings, IModbusTcpSettings { }
        private sealed class ModbusCom : TestSettings, IModbusComSettings { }
        private sealed class V25Tcp : TestSettings, IV25TcpSettings { }
        private sealed class V25Com : TestSettings, IV25ComSettings { }
        private sealed class V25Bluetooth : TestSettings, IV25BluetoothSettings { }
    }
}
