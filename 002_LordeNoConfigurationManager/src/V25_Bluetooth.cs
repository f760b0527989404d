/*
 * Settings of a V25 device reached over Bluetooth, whose transport part is a COMConfig.
 * V25SettingsBase does the loading, saving and copying; this class shows the transport under the
 * name COMConfig and passes a master's COM and auto-read parts to the base.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// V25 device over Bluetooth (serial port).
    /// </summary>
    public class V25_Bluetooth : V25SettingsBase<IV25_Bluetooth, ICOMConfig>, IV25_Bluetooth
    {
        private const string NODE_ROOT = "V25_Bluetooth";

        public V25_Bluetooth(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new COMConfig(changedCallback), changedCallback)
        {
        }

        public V25_Bluetooth(IV25_Bluetooth master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public ICOMConfig COMConfig
        {
            get { return Connection; }
        }

        public override void InitializeSilent(IV25_Bluetooth master)
        {
            InitializeSilent(master.COMConfig, master.AutoReadSettings);
        }
    }
}
