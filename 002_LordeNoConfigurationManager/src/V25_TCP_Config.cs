/*
 * Holds the active V25_TCP settings and the list of recently used TCP devices. The generic base
 * builds the list and copies from a master; this class supplies the node names, the entry factory
 * and accessors for the master's parts.
 */
using System;
using System.Collections.Generic;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current V25_TCP settings and the recently used devices.
    /// </summary>
    public class V25_TCP_Config : LRUConfigBase<IV25_TCP_Config, IV25_TCP, IV25_TCP_LRUEntry, V25_TCP_LRUEntry>, IV25_TCP_Config
    {
        private const string NODE_ROOT = "V25_TCP_Config";

        /// <summary>
        /// Passes the entry node name next to its own, and a fresh V25_TCP as the current config.
        /// </summary>
        public V25_TCP_Config(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, V25_TCP_LRUEntry.NODE_ROOT, new V25_TCP(changedCallback), changedCallback)
        {
        }

        public V25_TCP_Config(IV25_TCP_Config master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Each entry created for the list is handed the same ChangedCallback as this config.
        /// </summary>
        protected override V25_TCP_LRUEntry NewLRU()
        {
            return new V25_TCP_LRUEntry(ChangedCallback);
        }

        /// <summary>
        /// Lets the base read the master's current config through the concrete interface.
        /// </summary>
        protected override IV25_TCP CurrentConfigOf(IV25_TCP_Config master)
        {
            return master.CurrentConfig;
        }

        protected override IList<IV25_TCP_LRUEntry> LRUsOf(IV25_TCP_Config master)
        {
            return master.LRUs;
        }
    }
}
