using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Modbus RTU device on a serial port.
    /// </summary>
    public class Modbus_COM : ConfigurationBase, IModbus_COM
    {
        private const string NODE_ROOT = "Modbus_COM";

        private const string NODE_SLAVEID = "SlaveID";
        private const string NODE_SCANRATEMILLISECONDS = "ScanRateMilliseconds";

        private int m_SlaveID;
        private int m_ScanRateMilliseconds;

        public Modbus_COM(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_SlaveID = 0;
            m_ScanRateMilliseconds = 0;
            COMConfig = new COMConfig(changedCallback);
            ModbusTiming = new ModbusTimingConfig(changedCallback);
            ModbusColumns = new ModbusColumnsConfig(changedCallback);
            AutoReadSettings = new AutoReadSettings(changedCallback);
        }

        public Modbus_COM(IModbus_COM master, Action<ChangedArgs> changedCallback)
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
            ((COMConfig)COMConfig).SaveTo(rootNode);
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

        public ICOMConfig COMConfig { get; private set; }

        public IModbusTimingConfig ModbusTiming { get; private set; }

        public IModbusColumnsConfig ModbusColumns { get; private set; }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(IModbus_COM master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbus_COM master)
        {
            m_SlaveID = master.SlaveID;
            m_ScanRateMilliseconds = master.ScanRateMilliseconds;
            ((COMConfig)COMConfig).InitializeSilent(master.COMConfig);
            ((ModbusTimingConfig)ModbusTiming).InitializeSilent(master.ModbusTiming);
            ((ModbusColumnsConfig)ModbusColumns).InitializeSilent(master.ModbusColumns);
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(master.AutoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_SLAVEID, out m_SlaveID);
            XmlUtilities.ReadSubnode(rootNode, NODE_SCANRATEMILLISECONDS, out m_ScanRateMilliseconds);
            ((COMConfig)COMConfig).LoadFromSilent(rootNode);
            ((ModbusTimingConfig)ModbusTiming).LoadFromSilent(rootNode);
            ((ModbusColumnsConfig)ModbusColumns).LoadFromSilent(rootNode);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
