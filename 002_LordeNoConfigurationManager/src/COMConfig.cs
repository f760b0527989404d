/*
 * Holds the serial-port settings (port name, baud rate, stop bits and parity) under the COM
 * element, using the StopBits and Parity enums of System.IO.Ports. Setters report each real change
 * with its old and new value. Loading and silent copying write the fields directly, and Initialize
 * reports once for the whole object after a silent copy. The two enums are stored as names and
 * parsed back with Enum.Parse.
 */
using System;
using System.Xml;
using System.IO.Ports;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Serial port settings.
    /// </summary>
    public class COMConfig : ConfigurationBase, ICOMConfig, IConfigurationNode<ICOMConfig>
    {
        private const string NODE_ROOT = "COM";

        private const string NODE_PORT = "Port";
        private const string NODE_BAUDRATE = "Baudrate";
        private const string NODE_STOPBITS = "StopBits";
        private const string NODE_PARITY = "Parity";

        private string m_Port;
        private int m_Baudrate;
        private StopBits m_StopBits;
        private Parity m_Parity;

        public COMConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Port = string.Empty;
            // The defaults are an empty port name and baud rate 0; default(StopBits) is
            // StopBits.None and default(Parity) is Parity.None, the zero members of those enums.
            m_Baudrate = 0;
            m_StopBits = default(StopBits);
            m_Parity = default(Parity);
        }

        public COMConfig(ICOMConfig master, Action<ChangedArgs> changedCallback)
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

            XmlUtilities.AppendNode(rootNode, NODE_PORT, Port);
            XmlUtilities.AppendNode(rootNode, NODE_BAUDRATE, Baudrate);
            // StopBits and Parity go out as member names such as One or Even, matching what
            // Enum.Parse reads back.
            XmlUtilities.AppendNode(rootNode, NODE_STOPBITS, StopBits.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_PARITY, Parity.ToString());
        }

        public string Port
        {
            get { return m_Port; }
            set
            {
                // String == compares contents, so an equal port name assigned again reports
                // nothing.
                if (m_Port == value) return;
                string oldValue = m_Port;
                m_Port = value;
                Changed(NODE_PORT, oldValue, value);
            }
        }

        public int Baudrate
        {
            get { return m_Baudrate; }
            set
            {
                if (m_Baudrate == value) return;
                int oldValue = m_Baudrate;
                m_Baudrate = value;
                Changed(NODE_BAUDRATE, oldValue, value);
            }
        }

        public StopBits StopBits
        {
            get { return m_StopBits; }
            set
            {
                if (m_StopBits == value) return;
                StopBits oldValue = m_StopBits;
                m_StopBits = value;
                Changed(NODE_STOPBITS, oldValue, value);
            }
        }

        public Parity Parity
        {
            get { return m_Parity; }
            set
            {
                if (m_Parity == value) return;
                Parity oldValue = m_Parity;
                m_Parity = value;
                Changed(NODE_PARITY, oldValue, value);
            }
        }

        public void Initialize(ICOMConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(ICOMConfig master)
        {
            // Copies all four fields from any ICOMConfig implementation without calling the
            // setters, so no change is reported.
            m_Port = master.Port;
            m_Baudrate = master.Baudrate;
            m_StopBits = master.StopBits;
            m_Parity = master.Parity;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_PORT, out m_Port);
            // Port and baud rate are read straight into the fields, so loading raises no change.
            XmlUtilities.ReadSubnode(rootNode, NODE_BAUDRATE, out m_Baudrate);
            string strStopBits;
            XmlUtilities.ReadSubnode(rootNode, NODE_STOPBITS, out strStopBits);
            // Enum.Parse throws on text that names no StopBits member, which leaves this field and
            // the Parity field at their previous values.
            m_StopBits = (StopBits)Enum.Parse(typeof(StopBits), strStopBits);
            string strParity;
            XmlUtilities.ReadSubnode(rootNode, NODE_PARITY, out strParity);
            m_Parity = (Parity)Enum.Parse(typeof(Parity), strParity);
        }
    }
}
