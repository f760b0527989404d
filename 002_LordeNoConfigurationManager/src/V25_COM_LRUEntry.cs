/*
 * Wraps one recently used serial-port device: its device info plus its own V25_COM settings, all
 * reporting through one shared change callback.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the V25_COM settings.
    /// </summary>
    public class V25_COM_LRUEntry : LRUEntryBase<IV25_COM_LRUEntry, IV25_COM>, IV25_COM_LRUEntry
    {
        /// <summary>
        /// Internal because V25_COM_Config passes it to its base as the entry node name.
        /// </summary>
        internal const string NODE_ROOT = "V25_COM_LRUEntry";

        public V25_COM_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new V25_COM(changedCallback), changedCallback)
        {
        }

        /// <summary>
        /// Chains to the callback-only constructor first, so Settings exists before the master's
        /// values are applied.
        /// </summary>
        public V25_COM_LRUEntry(IV25_COM_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public IV25_COM V25_COM
        {
            get { return Settings; }
        }

        public override void InitializeSilent(IV25_COM_LRUEntry master)
        {
            // Hands the master's device info and COM settings to the base overload.
            InitializeSilent(master.LRUDeviceInfo, master.V25_COM);
        }
    }
}
