/*
 * Modbus settings whose transport part is a COMConfig, stored under a Modbus_COM element and
 * exposed as COMConfig.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Modbus RTU device on a serial port.
    /// </summary>
    public class Modbus_COM : ModbusSettingsBase<IModbus_COM, ICOMConfig>, IModbus_COM
    {
        private const string NODE_ROOT = "Modbus_COM";

        public Modbus_COM(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new COMConfig(changedCallback), changedCallback)
        {
        }

        public Modbus_COM(IModbus_COM master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public ICOMConfig COMConfig
        {
            get { return Connection; }
        }

        public override void InitializeSilent(IModbus_COM master)
        {
            // Maps each part of master onto the base overload, taking the transport from
            // master.COMConfig; the base then fills this object's parts without going through the
            // setters.
            InitializeSilent(master.SlaveID, master.ScanRateMilliseconds, master.COMConfig,
                master.ModbusTiming, master.ModbusColumns, master.AutoReadSettings);
        }
    }
}
