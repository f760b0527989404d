using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// V25 device over Bluetooth (serial port).
    /// </summary>
    public class V25_Bluetooth : ConfigurationBase, IV25_Bluetooth
    {
        private const string NODE_ROOT = "V25_Bluetooth";

        public V25_Bluetooth(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            COMConfig = new COMConfig(changedCallback);
            AutoReadSettings = new AutoReadSettings(changedCallback);
        }

        public V25_Bluetooth(IV25_Bluetooth master, Action<ChangedArgs> changedCallback)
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

            ((COMConfig)COMConfig).SaveTo(rootNode);
            ((AutoReadSettings)AutoReadSettings).SaveTo(rootNode);
        }

        public ICOMConfig COMConfig { get; private set; }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(IV25_Bluetooth master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IV25_Bluetooth master)
        {
            ((COMConfig)COMConfig).InitializeSilent(master.COMConfig);
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(master.AutoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((COMConfig)COMConfig).LoadFromSilent(rootNode);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
