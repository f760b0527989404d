/*
 * Modbus settings whose transport part is a TCPConfig, stored under a Modbus_TCP element and
 * exposed as TCPConfig.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Modbus TCP device.
    /// </summary>
    public class Modbus_TCP : ModbusSettingsBase<IModbus_TCP, ITCPConfig>, IModbus_TCP
    {
        private const string NODE_ROOT = "Modbus_TCP";

        public Modbus_TCP(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new TCPConfig(changedCallback), changedCallback)
        {
        }

        public Modbus_TCP(IModbus_TCP master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public ITCPConfig TCPConfig
        {
            get { return Connection; }
        }

        public override void InitializeSilent(IModbus_TCP master)
        {
            // Maps each part of master onto the base overload, with master.TCPConfig as the
            // transport; the base fills this object's parts without going through the setters.
            InitializeSilent(master.SlaveID, master.ScanRateMilliseconds, master.TCPConfig,
                master.ModbusTiming, master.ModbusColumns, master.AutoReadSettings);
        }
    }
}
