/*
 * Holds an IP address string and a port number and stores them as IP and Port subnodes of a TCP
 * XML element. It also implements IConfigurationNode<ITCPConfig>, so code that holds it through
 * that interface can load, save and copy it. The setters report each real change through Changed;
 * loading and silent copying do not.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Network address and port.
    /// </summary>
    public class TCPConfig : ConfigurationBase, ITCPConfig, IConfigurationNode<ITCPConfig>
    {
        private const string NODE_ROOT = "TCP";

        private const string NODE_IP = "IP";
        private const string NODE_PORT = "Port";

        private string m_IP;
        private int m_Port;

        public TCPConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_IP = string.Empty;
            m_Port = 0;
        }

        public TCPConfig(ITCPConfig master, Action<ChangedArgs> changedCallback)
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

            XmlUtilities.AppendNode(rootNode, NODE_IP, IP);
            XmlUtilities.AppendNode(rootNode, NODE_PORT, Port);
        }

        public string IP
        {
            get { return m_IP; }
            set
            {
                if (m_IP == value) return;
                string oldValue = m_IP;
                m_IP = value;
                Changed(NODE_IP, oldValue, value);
            }
        }

        public int Port
        {
            get { return m_Port; }
            set
            {
                // Example: with Port 10, setting 10 returns early, and setting 11 calls Changed
                // with Port, 10 and 11. No range check is made, so negative or out-of-range ports
                // are stored as given.
                if (m_Port == value) return;
                int oldValue = m_Port;
                m_Port = value;
                Changed(NODE_PORT, oldValue, value);
            }
        }

        public void Initialize(ITCPConfig master)
        {
            InitializeSilent(master);
            // Changed is called once for the whole copy.
            Changed();
        }

        public void InitializeSilent(ITCPConfig master)
        {
            m_IP = master.IP;
            m_Port = master.Port;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_IP, out m_IP);
            XmlUtilities.ReadSubnode(rootNode, NODE_PORT, out m_Port);
        }
    }
}
