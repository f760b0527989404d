/*
 * Wraps one recently used TCP device: its device info plus its own V25_TCP settings, all reporting
 * through one shared change callback.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the V25_TCP settings.
    /// </summary>
    public class V25_TCP_LRUEntry : LRUEntryBase<IV25_TCP_LRUEntry, IV25_TCP>, IV25_TCP_LRUEntry
    {
        /// <summary>
        /// Internal because V25_TCP_Config passes it to its base as the entry node name.
        /// </summary>
        internal const string NODE_ROOT = "V25_TCP_LRUEntry";

        public V25_TCP_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new V25_TCP(changedCallback), changedCallback)
        {
        }

        /// <summary>
        /// Chains to the callback-only constructor first, so Settings exists before the master's
        /// values are applied.
        /// </summary>
        public V25_TCP_LRUEntry(IV25_TCP_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public IV25_TCP V25_TCP
        {
            get { return Settings; }
        }

        public override void InitializeSilent(IV25_TCP_LRUEntry master)
        {
            // Hands the master's device info and TCP settings to the base overload.
            InitializeSilent(master.LRUDeviceInfo, master.V25_TCP);
        }
    }
}
