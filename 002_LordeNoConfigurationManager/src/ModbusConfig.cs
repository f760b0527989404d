/*
 * Groups a serial-port Modbus configuration and a TCP Modbus configuration, each with its current
 * settings and recent devices, under a LordeNoModbus element. SaveTo stamps the root with the
 * current configuration version before writing both parts. Loading reads the parts back but does
 * not read the version attribute. Both parts are created in the constructor and are afterwards
 * only refilled, never replaced.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Modbus settings. Stored inside the data source settings and, on its own, in *.ModbusConfig.xml files; the root carries the configuration version for the migrator.
    /// </summary>
    public class ModbusConfig : ConfigurationBase, IModbusConfig
    {
        private const string NODE_ROOT = "LordeNoModbus";
        private const string ATTR_VERSION = "Version";

        public ModbusConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            Modbus_COM_Config = new Modbus_COM_Config(changedCallback);
            Modbus_TCP_Config = new Modbus_TCP_Config(changedCallback);
        }

        public ModbusConfig(IModbusConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Does the same as LoadFromSilent, then makes a single Changed call for the whole load.
        /// </summary>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);
            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);
            // The version comes from ConfigurationVersions.CurrentVersion at save time, not from
            // anything loaded earlier.
            XmlUtilities.AppendAttribute(rootNode, ATTR_VERSION, ConfigurationVersions.CurrentVersion.ToString());

            ((Modbus_COM_Config)Modbus_COM_Config).SaveTo(rootNode);
            ((Modbus_TCP_Config)Modbus_TCP_Config).SaveTo(rootNode);
        }

        public IModbus_COM_Config Modbus_COM_Config { get; private set; }

        public IModbus_TCP_Config Modbus_TCP_Config { get; private set; }

        public void Initialize(IModbusConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbusConfig master)
        {
            ((Modbus_COM_Config)Modbus_COM_Config).InitializeSilent(master.Modbus_COM_Config);
            ((Modbus_TCP_Config)Modbus_TCP_Config).InitializeSilent(master.Modbus_TCP_Config);
        }

        /// <summary>
        /// Reads the parts in the order SaveTo writes them: serial port first, then TCP.
        /// </summary>
        private void LoadFromInternal(XmlNode rootNode)
        {
            ((Modbus_COM_Config)Modbus_COM_Config).LoadFromSilent(rootNode);
            ((Modbus_TCP_Config)Modbus_TCP_Config).LoadFromSilent(rootNode);
        }
    }
}
