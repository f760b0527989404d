using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Settings of a V25 device; serial port, Bluetooth and TCP differ only in the transport part.
    /// TMaster is the contract of the settings, TConnection that of the transport part; each
    /// concrete class shows the transport part under the name its contract gives it.
    /// </summary>
    public abstract class V25SettingsBase<TMaster, TConnection> : ConfigurationBase, IConfigurationNode<TMaster>
    {
        private readonly string m_NodeRoot;

        protected V25SettingsBase(string nodeRoot, TConnection connection, Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_NodeRoot = nodeRoot;
            Connection = connection;
            AutoReadSettings = new AutoReadSettings(changedCallback);
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, m_NodeRoot);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, m_NodeRoot);

            ((IConfigurationNode<TConnection>)Connection).SaveTo(rootNode);
            ((AutoReadSettings)AutoReadSettings).SaveTo(rootNode);
        }

        protected TConnection Connection { get; private set; }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(TMaster master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Hands the master's parts to the protected InitializeSilent overload.
        /// </summary>
        public abstract void InitializeSilent(TMaster master);

        protected void InitializeSilent(TConnection connection, IAutoReadSettings autoReadSettings)
        {
            ((IConfigurationNode<TConnection>)Connection).InitializeSilent(connection);
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(autoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((IConfigurationNode<TConnection>)Connection).LoadFromSilent(rootNode);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
