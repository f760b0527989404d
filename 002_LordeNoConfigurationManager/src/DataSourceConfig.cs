/*
 * Holds the data-source part of the configuration: three expand and selection flags, a two-level
 * choice of connection kind, and one settings object per kind of source. Those sources are file,
 * three V25 connections, Modbus and the two Arm connections. Every child is created in the
 * constructor with the shared callback, then loaded, saved and copied right after this object's
 * own five values inside the DataSource element. Setters report each real change. Silent loading
 * and copying set the fields directly, and Initialize reports once for the whole object.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Data source settings: the selected connection kind and the settings of each connection.
    /// </summary>
    public class DataSourceConfig : ConfigurationBase, IDataSourceConfig
    {
        private const string NODE_ROOT = "DataSource";

        private const string NODE_ISDEVICECONFIGURATIONEXPANDED = "IsDeviceConfigurationExpanded";
        private const string NODE_ISMODBUSQUANTITIESEXPANDED = "IsModbusQuantitiesExpanded";
        private const string NODE_ISFILESOURCESELECTED = "IsFileSourceSelected";
        private const string NODE_CONNECTIONKINDLEVEL1 = "ConnectionKindLevel1";
        private const string NODE_CONNECTIONKINDLEVEL2 = "ConnectionKindLevel2";

        /// <summary>
        /// These three flags are stored like every other setting, so they come back after loading.
        /// </summary>
        private bool m_IsDeviceConfigurationExpanded;
        private bool m_IsModbusQuantitiesExpanded;
        private bool m_IsFileSourceSelected;
        /// <summary>
        /// The connection kind is kept in two enums; nothing in this class checks that the level 2
        /// value fits the level 1 value, and they are stored and copied independently.
        /// </summary>
        private EDeviceConnectionKindLevel1 m_ConnectionKindLevel1;
        private EDeviceConnectionKindLevel2 m_ConnectionKindLevel2;

        public DataSourceConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_IsDeviceConfigurationExpanded = false;
            m_IsModbusQuantitiesExpanded = false;
            m_IsFileSourceSelected = false;
            // Both kinds start at their enum's zero member.
            m_ConnectionKindLevel1 = default(EDeviceConnectionKindLevel1);
            m_ConnectionKindLevel2 = default(EDeviceConnectionKindLevel2);
            FileConfig = new FileConfig(changedCallback);
            // The three V25 settings objects are separate, so changing the connection kind keeps
            // each one's values.
            V25_COM_Config = new V25_COM_Config(changedCallback);
            V25_Bluetooth_Config = new V25_Bluetooth_Config(changedCallback);
            V25_TCP_Config = new V25_TCP_Config(changedCallback);
            ModbusConfig = new ModbusConfig(changedCallback);
            Arm_USB_Config = new Arm_USB_Config(changedCallback);
            // Created once and never replaced, so each cast to the concrete class below matches.
            Arm_TCP_Config = new Arm_TCP_Config(changedCallback);
        }

        /// <summary>
        /// Builds a detached copy: every child is created first by the chained constructor, then
        /// filled from the master without reports.
        /// </summary>
        public DataSourceConfig(IDataSourceConfig master, Action<ChangedArgs> changedCallback)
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

            XmlUtilities.AppendNode(rootNode, NODE_ISDEVICECONFIGURATIONEXPANDED, IsDeviceConfigurationExpanded);
            XmlUtilities.AppendNode(rootNode, NODE_ISMODBUSQUANTITIESEXPANDED, IsModbusQuantitiesExpanded);
            XmlUtilities.AppendNode(rootNode, NODE_ISFILESOURCESELECTED, IsFileSourceSelected);
            // The two kinds are written as member names, which LoadFromInternal parses back; the
            // child sections follow in a fixed order.
            XmlUtilities.AppendNode(rootNode, NODE_CONNECTIONKINDLEVEL1, ConnectionKindLevel1.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_CONNECTIONKINDLEVEL2, ConnectionKindLevel2.ToString());
            ((FileConfig)FileConfig).SaveTo(rootNode);
            ((V25_COM_Config)V25_COM_Config).SaveTo(rootNode);
            ((V25_Bluetooth_Config)V25_Bluetooth_Config).SaveTo(rootNode);
            ((V25_TCP_Config)V25_TCP_Config).SaveTo(rootNode);
            ((ModbusConfig)ModbusConfig).SaveTo(rootNode);
            ((Arm_USB_Config)Arm_USB_Config).SaveTo(rootNode);
            ((Arm_TCP_Config)Arm_TCP_Config).SaveTo(rootNode);
        }

        public bool IsDeviceConfigurationExpanded
        {
            get { return m_IsDeviceConfigurationExpanded; }
            set
            {
                // Returning early keeps repeated assignments from reaching the listener; the same
                // check guards every setter here.
                if (m_IsDeviceConfigurationExpanded == value) return;
                bool oldValue = m_IsDeviceConfigurationExpanded;
                m_IsDeviceConfigurationExpanded = value;
                Changed(NODE_ISDEVICECONFIGURATIONEXPANDED, oldValue, value);
            }
        }

        public bool IsModbusQuantitiesExpanded
        {
            get { return m_IsModbusQuantitiesExpanded; }
            set
            {
                if (m_IsModbusQuantitiesExpanded == value) return;
                bool oldValue = m_IsModbusQuantitiesExpanded;
                m_IsModbusQuantitiesExpanded = value;
                Changed(NODE_ISMODBUSQUANTITIESEXPANDED, oldValue, value);
            }
        }

        public bool IsFileSourceSelected
        {
            get { return m_IsFileSourceSelected; }
            set
            {
                if (m_IsFileSourceSelected == value) return;
                bool oldValue = m_IsFileSourceSelected;
                m_IsFileSourceSelected = value;
                Changed(NODE_ISFILESOURCESELECTED, oldValue, value);
            }
        }

        public EDeviceConnectionKindLevel1 ConnectionKindLevel1
        {
            get { return m_ConnectionKindLevel1; }
            set
            {
                // Changing the level 1 kind reports only that element; the level 2 kind and the
                // child settings are left as they are.
                if (m_ConnectionKindLevel1 == value) return;
                EDeviceConnectionKindLevel1 oldValue = m_ConnectionKindLevel1;
                m_ConnectionKindLevel1 = value;
                Changed(NODE_CONNECTIONKINDLEVEL1, oldValue, value);
            }
        }

        public EDeviceConnectionKindLevel2 ConnectionKindLevel2
        {
            get { return m_ConnectionKindLevel2; }
            set
            {
                if (m_ConnectionKindLevel2 == value) return;
                EDeviceConnectionKindLevel2 oldValue = m_ConnectionKindLevel2;
                m_ConnectionKindLevel2 = value;
                Changed(NODE_CONNECTIONKINDLEVEL2, oldValue, value);
            }
        }

        /// <summary>
        /// The child settings are exposed through interfaces but always hold the concrete classes
        /// set in the constructor.
        /// </summary>
        public IFileConfig FileConfig { get; private set; }

        public IV25_COM_Config V25_COM_Config { get; private set; }

        public IV25_Bluetooth_Config V25_Bluetooth_Config { get; private set; }

        public IV25_TCP_Config V25_TCP_Config { get; private set; }

        public IModbusConfig ModbusConfig { get; private set; }

        public IArm_USB_Config Arm_USB_Config { get; private set; }

        public IArm_TCP_Config Arm_TCP_Config { get; private set; }

        /// <summary>
        /// A copy triggers one report with this object as sender and no element, not one per field
        /// or child.
        /// </summary>
        public void Initialize(IDataSourceConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IDataSourceConfig master)
        {
            // Fields are assigned directly, bypassing the setters, and each child copies itself
            // silently, so nothing is reported here.
            m_IsDeviceConfigurationExpanded = master.IsDeviceConfigurationExpanded;
            m_IsModbusQuantitiesExpanded = master.IsModbusQuantitiesExpanded;
            m_IsFileSourceSelected = master.IsFileSourceSelected;
            m_ConnectionKindLevel1 = master.ConnectionKindLevel1;
            m_ConnectionKindLevel2 = master.ConnectionKindLevel2;
            ((FileConfig)FileConfig).InitializeSilent(master.FileConfig);
            ((V25_COM_Config)V25_COM_Config).InitializeSilent(master.V25_COM_Config);
            ((V25_Bluetooth_Config)V25_Bluetooth_Config).InitializeSilent(master.V25_Bluetooth_Config);
            ((V25_TCP_Config)V25_TCP_Config).InitializeSilent(master.V25_TCP_Config);
            ((ModbusConfig)ModbusConfig).InitializeSilent(master.ModbusConfig);
            ((Arm_USB_Config)Arm_USB_Config).InitializeSilent(master.Arm_USB_Config);
            ((Arm_TCP_Config)Arm_TCP_Config).InitializeSilent(master.Arm_TCP_Config);
        }

        /// <summary>
        /// Own values are read first, then each child from its element under the same root, in the
        /// order SaveTo writes them.
        /// </summary>
        private void LoadFromInternal(XmlNode rootNode)
        {
            // Reading into the fields bypasses the setters, so loading sends no change;
            // Configuration.LoadFrom reports once after the whole tree has been read.
            XmlUtilities.ReadSubnode(rootNode, NODE_ISDEVICECONFIGURATIONEXPANDED, out m_IsDeviceConfigurationExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISMODBUSQUANTITIESEXPANDED, out m_IsModbusQuantitiesExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISFILESOURCESELECTED, out m_IsFileSourceSelected);
            string strConnectionKindLevel1;
            XmlUtilities.ReadSubnode(rootNode, NODE_CONNECTIONKINDLEVEL1, out strConnectionKindLevel1);
            // Enum.Parse throws for text that names no member, so a bad level 1 value stops the
            // load before level 2 and any child is read, leaving those at their previous values.
            m_ConnectionKindLevel1 = (EDeviceConnectionKindLevel1)Enum.Parse(typeof(EDeviceConnectionKindLevel1), strConnectionKindLevel1);
            string strConnectionKindLevel2;
            XmlUtilities.ReadSubnode(rootNode, NODE_CONNECTIONKINDLEVEL2, out strConnectionKindLevel2);
            // Level 2 is parsed the same way and overwrites the field only when parsing succeeds.
            m_ConnectionKindLevel2 = (EDeviceConnectionKindLevel2)Enum.Parse(typeof(EDeviceConnectionKindLevel2), strConnectionKindLevel2);
            ((FileConfig)FileConfig).LoadFromSilent(rootNode);
            ((V25_COM_Config)V25_COM_Config).LoadFromSilent(rootNode);
            ((V25_Bluetooth_Config)V25_Bluetooth_Config).LoadFromSilent(rootNode);
            ((V25_TCP_Config)V25_TCP_Config).LoadFromSilent(rootNode);
            ((ModbusConfig)ModbusConfig).LoadFromSilent(rootNode);
            ((Arm_USB_Config)Arm_USB_Config).LoadFromSilent(rootNode);
            ((Arm_TCP_Config)Arm_TCP_Config).LoadFromSilent(rootNode);
        }
    }
}
