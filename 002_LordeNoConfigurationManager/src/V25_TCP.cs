using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// V25 device over TCP.
    /// </summary>
    public class V25_TCP : ConfigurationBase, IV25_TCP
    {
        private const string NODE_ROOT = "V25_TCP";

        public V25_TCP(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            TCPConfig = new TCPConfig(changedCallback);
            AutoReadSettings = new AutoReadSettings(changedCallback);
        }

        public V25_TCP(IV25_TCP master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            ((TCPConfig)TCPConfig).SaveTo(rootNode);
            ((AutoReadSettings)AutoReadSettings).SaveTo(rootNode);
        }

        public ITCPConfig TCPConfig { get; private set; }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(IV25_TCP master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IV25_TCP master)
        {
            ((TCPConfig)TCPConfig).InitializeSilent(master.TCPConfig);
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(master.AutoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((TCPConfig)TCPConfig).LoadFromSilent(rootNode);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
