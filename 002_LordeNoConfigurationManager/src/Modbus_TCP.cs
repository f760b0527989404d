using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Modbus TCP device.
    /// </summary>
    public class Modbus_TCP : ConfigurationBase, IModbus_TCP
    {
        private const string NODE_ROOT = "Modbus_TCP";

        private const string NODE_SLAVEID = "SlaveID";
        private const string NODE_SCANRATEMILLISECONDS = "ScanRateMilliseconds";

        private int m_SlaveID;
        private int m_ScanRateMilliseconds;

        public Modbus_TCP(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_SlaveID = 0;
            m_ScanRateMilliseconds = 0;
            TCPConfig = new TCPConfig(changedCallback);
            ModbusTiming = new ModbusTimingConfig(changedCallback);
            ModbusColumns = new ModbusColumnsConfig(changedCallback);
            AutoReadSettings = new AutoReadSettings(changedCallback);
        }

        public Modbus_TCP(IModbus_TCP master, Action<ChangedArgs> changedCallback)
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

            XmlUtilities.AppendNode(rootNode, NODE_SLAVEID, SlaveID);
            XmlUtilities.AppendNode(rootNode, NODE_SCANRATEMILLISECONDS, ScanRateMilliseconds);
            ((TCPConfig)TCPConfig).SaveTo(rootNode);
            ((ModbusTimingConfig)ModbusTiming).SaveTo(rootNode);
            ((ModbusColumnsConfig)ModbusColumns).SaveTo(rootNode);
            ((AutoReadSettings)AutoReadSettings).SaveTo(rootNode);
        }

        public int SlaveID
        {
            get { return m_SlaveID; }
            set
            {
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

        public ITCPConfig TCPConfig { get; private set; }

        public IModbusTimingConfig ModbusTiming { get; private set; }

        public IModbusColumnsConfig ModbusColumns { get; private set; }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(IModbus_TCP master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbus_TCP master)
        {
            m_SlaveID = master.SlaveID;
            m_ScanRateMilliseconds = master.ScanRateMilliseconds;
            ((TCPConfig)TCPConfig).InitializeSilent(master.TCPConfig);
            ((ModbusTimingConfig)ModbusTiming).InitializeSilent(master.ModbusTiming);
            ((ModbusColumnsConfig)ModbusColumns).InitializeSilent(master.ModbusColumns);
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(master.AutoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_SLAVEID, out m_SlaveID);
            XmlUtilities.ReadSubnode(rootNode, NODE_SCANRATEMILLISECONDS, out m_ScanRateMilliseconds);
            ((TCPConfig)TCPConfig).LoadFromSilent(rootNode);
            ((ModbusTimingConfig)ModbusTiming).LoadFromSilent(rootNode);
            ((ModbusColumnsConfig)ModbusColumns).LoadFromSilent(rootNode);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
