/*
 * Keeps the current Arm TCP settings and a list of recently used entries. It fills in the generic
 * LRU base with the two element names, a fresh Arm_TCP as the current settings, and the overrides
 * below.
 */
using System;
using System.Collections.Generic;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current Arm_TCP settings and the recently used devices.
    /// </summary>
    public class Arm_TCP_Config : LRUConfigBase<IArm_TCP_Config, IArm_TCP, IArm_TCP_LRUEntry, Arm_TCP_LRUEntry>, IArm_TCP_Config
    {
        private const string NODE_ROOT = "Arm_TCP_Config";

        public Arm_TCP_Config(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, Arm_TCP_LRUEntry.NODE_ROOT, new Arm_TCP(changedCallback), changedCallback)
        {
        }

        public Arm_TCP_Config(IArm_TCP_Config master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Each new entry gets the shared change callback, so edits inside entries reach the same
        /// listener.
        /// </summary>
        protected override Arm_TCP_LRUEntry NewLRU()
        {
            return new Arm_TCP_LRUEntry(ChangedCallback);
        }

        protected override IArm_TCP CurrentConfigOf(IArm_TCP_Config master)
        {
            return master.CurrentConfig;
        }

        protected override IList<IArm_TCP_LRUEntry> LRUsOf(IArm_TCP_Config master)
        {
            return master.LRUs;
        }
    }
}
