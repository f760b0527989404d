/*
 * A recently used entry whose settings are a Modbus_COM, written under a Modbus_COM_LRUEntry
 * element.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the Modbus_COM settings.
    /// </summary>
    public class Modbus_COM_LRUEntry : LRUEntryBase<IModbus_COM_LRUEntry, IModbus_COM>, IModbus_COM_LRUEntry
    {
        /// <summary>
        /// Internal so that Modbus_COM_Config can pass the same name to its base as the element to
        /// look for when loading entries.
        /// </summary>
        internal const string NODE_ROOT = "Modbus_COM_LRUEntry";

        public Modbus_COM_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new Modbus_COM(changedCallback), changedCallback)
        {
        }

        public Modbus_COM_LRUEntry(IModbus_COM_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public IModbus_COM Modbus_COM
        {
            get { return Settings; }
        }

        public override void InitializeSilent(IModbus_COM_LRUEntry master)
        {
            // Passes the master's device info and Modbus_COM settings to the base, which refills
            // this entry's own objects from them.
            InitializeSilent(master.LRUDeviceInfo, master.Modbus_COM);
        }
    }
}
