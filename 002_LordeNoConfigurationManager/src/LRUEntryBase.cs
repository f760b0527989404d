using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the settings of one connection kind.
    /// TEntry is the entry's contract, TSettings the contract of the settings it holds; each
    /// concrete class shows the settings under the name its contract gives them.
    /// </summary>
    public abstract class LRUEntryBase<TEntry, TSettings> : ConfigurationBase
    {
        private readonly string m_NodeRoot;

        protected LRUEntryBase(string nodeRoot, TSettings settings, Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_NodeRoot = nodeRoot;
            LRUDeviceInfo = new LRUDeviceInfo(changedCallback);
            Settings = settings;
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, m_NodeRoot);

            ((LRUDeviceInfo)LRUDeviceInfo).SaveTo(rootNode);
            ((IConfigurationNode<TSettings>)Settings).SaveTo(rootNode);
        }

        public ILRUDeviceInfo LRUDeviceInfo { get; private set; }

        protected TSettings Settings { get; private set; }

        public void Initialize(TEntry master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Hands the master's device info and settings to InitializeSilent(ILRUDeviceInfo, TSettings).
        /// </summary>
        public abstract void InitializeSilent(TEntry master);

        protected void InitializeSilent(ILRUDeviceInfo masterLRUDeviceInfo, TSettings masterSettings)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).InitializeSilent(masterLRUDeviceInfo);
            ((IConfigurationNode<TSettings>)Settings).InitializeSilent(masterSettings);
        }

        internal void LoadFromInternal(XmlNode rootNode)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).LoadFromSilent(rootNode);
            ((IConfigurationNode<TSettings>)Settings).LoadFromSilent(rootNode);
        }
    }
}
