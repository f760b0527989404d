/*
 * Holds the current V25_Bluetooth settings and a list of recently used device entries, with the
 * shared logic in LRUConfigBase. The constructor gives the base the node names of this element and
 * of its entries, plus a fresh V25_Bluetooth. The three overrides supply a new entry, and a
 * master's current settings and LRU list.
 */
using System;
using System.Collections.Generic;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current V25_Bluetooth settings and the recently used devices.
    /// </summary>
    public class V25_Bluetooth_Config : LRUConfigBase<IV25_Bluetooth_Config, IV25_Bluetooth, IV25_Bluetooth_LRUEntry, V25_Bluetooth_LRUEntry>, IV25_Bluetooth_Config
    {
        private const string NODE_ROOT = "V25_Bluetooth_Config";

        public V25_Bluetooth_Config(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, V25_Bluetooth_LRUEntry.NODE_ROOT, new V25_Bluetooth(changedCallback), changedCallback)
        {
        }

        public V25_Bluetooth_Config(IV25_Bluetooth_Config master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        protected override V25_Bluetooth_LRUEntry NewLRU()
        {
            // New entries share this object's change callback.
            return new V25_Bluetooth_LRUEntry(ChangedCallback);
        }

        protected override IV25_Bluetooth CurrentConfigOf(IV25_Bluetooth_Config master)
        {
            return master.CurrentConfig;
        }

        protected override IList<IV25_Bluetooth_LRUEntry> LRUsOf(IV25_Bluetooth_Config master)
        {
            return master.LRUs;
        }
    }
}
