/*
 * Holds the current Modbus_TCP settings together with a list of recently used device entries, and
 * leaves the shared load, save and copy logic to LRUConfigBase. The constructor gives the base its
 * XML node names and a fresh Modbus_TCP, and the overrides supply new entries and a master's parts
 * when the base asks for them.
 */
using System;
using System.Collections.Generic;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current Modbus_TCP settings and the recently used devices.
    /// </summary>
    public class Modbus_TCP_Config : LRUConfigBase<IModbus_TCP_Config, IModbus_TCP, IModbus_TCP_LRUEntry, Modbus_TCP_LRUEntry>, IModbus_TCP_Config
    {
        private const string NODE_ROOT = "Modbus_TCP_Config";

        public Modbus_TCP_Config(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, Modbus_TCP_LRUEntry.NODE_ROOT, new Modbus_TCP(changedCallback), changedCallback)
        {
        }

        public Modbus_TCP_Config(IModbus_TCP_Config master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        protected override Modbus_TCP_LRUEntry NewLRU()
        {
            // Each new entry gets the same change callback as this object.
            return new Modbus_TCP_LRUEntry(ChangedCallback);
        }

        protected override IModbus_TCP CurrentConfigOf(IModbus_TCP_Config master)
        {
            return master.CurrentConfig;
        }

        protected override IList<IModbus_TCP_LRUEntry> LRUsOf(IModbus_TCP_Config master)
        {
            return master.LRUs;
        }
    }
}
