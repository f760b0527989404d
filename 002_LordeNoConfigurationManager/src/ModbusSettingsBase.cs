/*
 * Holds what a Modbus device needs apart from its transport: slave id, scan rate, timing, columns
 * and auto-read settings, plus a transport part of type TConnection supplied by the subclass.
 * SaveTo writes these in a fixed order under an element named by the subclass, and
 * LoadFromInternal reads them back in the same order. Copying goes through the abstract
 * InitializeSilent, which each subclass maps onto the protected overload. The nested objects are
 * created once in the constructor and afterwards only refilled.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Settings of a Modbus device; Modbus RTU (serial port) and Modbus TCP differ only in the
    /// transport part. TMaster is the contract of the settings, TConnection that of the transport
    /// part; each concrete class shows the transport part under the name its contract gives it.
    /// </summary>
    public abstract class ModbusSettingsBase<TMaster, TConnection> : ConfigurationBase, IConfigurationNode<TMaster>
    {
        private const string NODE_SLAVEID = "SlaveID";
        private const string NODE_SCANRATEMILLISECONDS = "ScanRateMilliseconds";

        /// <summary>
        /// Element name chosen by the subclass, so Modbus_COM and Modbus_TCP settings are stored
        /// under different elements.
        /// </summary>
        private readonly string m_NodeRoot;

        private int m_SlaveID;
        private int m_ScanRateMilliseconds;

        protected ModbusSettingsBase(string nodeRoot, TConnection connection, Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_NodeRoot = nodeRoot;
            m_SlaveID = 0;
            m_ScanRateMilliseconds = 0;
            // connection must implement IConfigurationNode<TConnection>, because saving, loading
            // and copying all cast it to that interface.
            Connection = connection;
            // The nested objects receive the same changedCallback as this object.
            ModbusTiming = new ModbusTimingConfig(changedCallback);
            ModbusColumns = new ModbusColumnsConfig(changedCallback);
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

            XmlUtilities.AppendNode(rootNode, NODE_SLAVEID, SlaveID);
            XmlUtilities.AppendNode(rootNode, NODE_SCANRATEMILLISECONDS, ScanRateMilliseconds);
            ((IConfigurationNode<TConnection>)Connection).SaveTo(rootNode);
            ((ModbusTimingConfig)ModbusTiming).SaveTo(rootNode);
            ((ModbusColumnsConfig)ModbusColumns).SaveTo(rootNode);
            ((AutoReadSettings)AutoReadSettings).SaveTo(rootNode);
        }

        public int SlaveID
        {
            get { return m_SlaveID; }
            set
            {
                // An equal value returns early. Otherwise Changed receives the node name with the
                // old and new values; for example, setting SlaveID from 0 to 5 passes 0 and 5.
                if (m_SlaveID == value) return;
                int oldValue = m_SlaveID;
                m_SlaveID = value;
                Changed(NODE_SLAVEID, oldValue, value);
            }
        }

        public int ScanRateMilliseconds
        {
            get { return m_ScanRateMilliseconds; }
            set
            {
                if (m_ScanRateMilliseconds == value) return;
                int oldValue = m_ScanRateMilliseconds;
                m_ScanRateMilliseconds = value;
                Changed(NODE_SCANRATEMILLISECONDS, oldValue, value);
            }
        }

        /// <summary>
        /// Protected because each subclass exposes it under its own typed name, such as COMConfig
        /// or TCPConfig.
        /// </summary>
        protected TConnection Connection { get; private set; }

        public IModbusTimingConfig ModbusTiming { get; private set; }

        public IModbusColumnsConfig ModbusColumns { get; private set; }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(TMaster master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Hands the master's values to the protected InitializeSilent overload.
        /// </summary>
        public abstract void InitializeSilent(TMaster master);

        /// <summary>
        /// Writes the two numbers straight into the fields and refills each nested object from the
        /// matching master part. No setter runs, so this method itself makes no Changed call.
        /// </summary>
        protected void InitializeSilent(int slaveID, int scanRateMilliseconds, TConnection connection,
            IModbusTimingConfig modbusTiming, IModbusColumnsConfig modbusColumns, IAutoReadSettings autoReadSettings)
        {
            m_SlaveID = slaveID;
            m_ScanRateMilliseconds = scanRateMilliseconds;
            ((IConfigurationNode<TConnection>)Connection).InitializeSilent(connection);
            ((ModbusTimingConfig)ModbusTiming).InitializeSilent(modbusTiming);
            ((ModbusColumnsConfig)ModbusColumns).InitializeSilent(modbusColumns);
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(autoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_SLAVEID, out m_SlaveID);
            XmlUtilities.ReadSubnode(rootNode, NODE_SCANRATEMILLISECONDS, out m_ScanRateMilliseconds);
            ((IConfigurationNode<TConnection>)Connection).LoadFromSilent(rootNode);
            ((ModbusTimingConfig)ModbusTiming).LoadFromSilent(rootNode);
            ((ModbusColumnsConfig)ModbusColumns).LoadFromSilent(rootNode);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
