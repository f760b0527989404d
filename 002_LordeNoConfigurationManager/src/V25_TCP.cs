/*
 * Holds the V25 settings for a TCP device. The TCP connection config and the auto-read flag are
 * managed by the generic base.
 */
using System;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// V25 device over TCP.
    /// </summary>
    public class V25_TCP : V25SettingsBase<IV25_TCP, ITCPConfig>, IV25_TCP
    {
        private const string NODE_ROOT = "V25_TCP";

        /// <summary>
        /// The TCP connection config shares the callback of this object.
        /// </summary>
        public V25_TCP(Action<ChangedArgs> changedCallback)
            : base(NODE_ROOT, new TCPConfig(changedCallback), changedCallback)
        {
        }

        public V25_TCP(IV25_TCP master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public ITCPConfig TCPConfig
        {
            get { return Connection; }
        }

        public override void InitializeSilent(IV25_TCP master)
        {
            // Takes the master's TCP connection and auto-read flag together in one base call.
            InitializeSilent(master.TCPConfig, master.AutoReadSettings);
        }
    }
}
