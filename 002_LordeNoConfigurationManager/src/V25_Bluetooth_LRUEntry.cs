/*
 * Exposes a recently used Bluetooth V25 device entry. It pairs device info with its own
 * V25_Bluetooth settings, and all of them report to the same change callback.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the V25_Bluetooth settings.
    /// </summary>
    public class V25_Bluetooth_LRUEntry : LRUEntryBase<IV25_Bluetooth_LRUEntry, IV25_Bluetooth>, IV25_Bluetooth_LRUEntry
    {
        /// <summary>
        /// Internal, so other classes in this assembly can read the entry's node name.
        /// </summary>
        internal const string NODE_ROOT = "V25_Bluetooth_LRUEntry";

        /// <summary>
        /// The settings object receives the same callback as the entry.
        /// </summary>
        public V25_Bluetooth_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new V25_Bluetooth(changedCallback), changedCallback)
        {
        }

        /// <summary>
        /// Chains to the callback-only constructor first, so Settings exists before the master's
        /// values are applied.
        /// </summary>
        public V25_Bluetooth_LRUEntry(IV25_Bluetooth_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public IV25_Bluetooth V25_Bluetooth
        {
            get { return Settings; }
        }

        public override void InitializeSilent(IV25_Bluetooth_LRUEntry master)
        {
            // Hands the master's device info and Bluetooth settings to the base overload.
            InitializeSilent(master.LRUDeviceInfo, master.V25_Bluetooth);
        }
    }
}
