/*
 * One recently used device entry whose settings part is a Modbus_TCP; LRUEntryBase holds it with
 * the device info, and this class shows the settings under the contract's name and copies both
 * parts from a master.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the Modbus_TCP settings.
    /// </summary>
    public class Modbus_TCP_LRUEntry : LRUEntryBase<IModbus_TCP_LRUEntry, IModbus_TCP>, IModbus_TCP_LRUEntry
    {
        /// <summary>
        /// Internal so that Modbus_TCP_Config can give its base the node name of its entries.
        /// </summary>
        internal const string NODE_ROOT = "Modbus_TCP_LRUEntry";

        public Modbus_TCP_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new Modbus_TCP(changedCallback), changedCallback)
        {
        }

        public Modbus_TCP_LRUEntry(IModbus_TCP_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public IModbus_TCP Modbus_TCP
        {
            get { return Settings; }
        }

        public override void InitializeSilent(IModbus_TCP_LRUEntry master)
        {
            InitializeSilent(master.LRUDeviceInfo, master.Modbus_TCP);
        }
    }
}
