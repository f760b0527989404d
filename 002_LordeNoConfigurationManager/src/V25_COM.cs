/*
 * Holds the V25 settings for a serial-port device. The COM connection config and the auto-read
 * flag are managed by the generic base.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// V25 device on a serial port.
    /// </summary>
    public class V25_COM : V25SettingsBase<IV25_COM, ICOMConfig>, IV25_COM
    {
        private const string NODE_ROOT = "V25_COM";

        /// <summary>
        /// The COM connection config shares the callback of this object.
        /// </summary>
        public V25_COM(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new COMConfig(changedCallback), changedCallback)
        {
        }

        public V25_COM(IV25_COM master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public ICOMConfig COMConfig
        {
            get { return Connection; }
        }

        public override void InitializeSilent(IV25_COM master)
        {
            // Takes the master's COM connection and auto-read flag together in one base call.
            InitializeSilent(master.COMConfig, master.AutoReadSettings);
        }
    }
}
