/*
 * Pairs one recently used device's information with its own Arm_TCP settings, stored under the
 * Arm_TCP_LRUEntry element. The settings object is the one the constructor hands to the base, and
 * Arm_TCP returns it.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the Arm_TCP settings.
    /// </summary>
    public class Arm_TCP_LRUEntry : LRUEntryBase<IArm_TCP_LRUEntry, IArm_TCP>, IArm_TCP_LRUEntry
    {
        internal const string NODE_ROOT = "Arm_TCP_LRUEntry";

        public Arm_TCP_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new Arm_TCP(changedCallback), changedCallback)
        {
        }

        public Arm_TCP_LRUEntry(IArm_TCP_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public IArm_TCP Arm_TCP
        {
            get { return Settings; }
        }

        public override void InitializeSilent(IArm_TCP_LRUEntry master)
        {
            // Copies the master's device information and settings through the base overload that
            // takes both.
            InitializeSilent(master.LRUDeviceInfo, master.Arm_TCP);
        }
    }
}
