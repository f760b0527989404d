/*
 * Binds the recently used list base to serial-port Modbus. The current settings are a Modbus_COM,
 * entries are Modbus_COM_LRUEntry objects, and a master supplies its settings and entries through
 * CurrentConfig and LRUs.
 */
using System;
using System.Collections.Generic;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current Modbus_COM settings and the recently used devices.
    /// </summary>
    public class Modbus_COM_Config : LRUConfigBase<IModbus_COM_Config, IModbus_COM, IModbus_COM_LRUEntry, Modbus_COM_LRUEntry>, IModbus_COM_Config
    {
        private const string NODE_ROOT = "Modbus_COM_Config";

        public Modbus_COM_Config(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, Modbus_COM_LRUEntry.NODE_ROOT, new Modbus_COM(changedCallback), changedCallback)
        {
        }

        public Modbus_COM_Config(IModbus_COM_Config master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Each new entry gets this object's ChangedCallback, so entries created by adding, copying
        /// or loading all share it.
        /// </summary>
        protected override Modbus_COM_LRUEntry NewLRU()
        {
            return new Modbus_COM_LRUEntry(ChangedCallback);
        }

        protected override IModbus_COM CurrentConfigOf(IModbus_COM_Config master)
        {
            return master.CurrentConfig;
        }

        protected override IList<IModbus_COM_LRUEntry> LRUsOf(IModbus_COM_Config master)
        {
            return master.LRUs;
        }
    }
}
