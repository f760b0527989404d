using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the Modbus_COM settings.
    /// </summary>
    public class Modbus_COM_LRUEntry : ConfigurationBase, IModbus_COM_LRUEntry
    {
        private const string NODE_ROOT = "Modbus_COM_LRUEntry";

        public static List<IModbus_COM_LRUEntry> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IModbus_COM_LRUEntry> list = new List<IModbus_COM_LRUEntry>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                Modbus_COM_LRUEntry config = new Modbus_COM_LRUEntry(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public Modbus_COM_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            LRUDeviceInfo = new LRUDeviceInfo(changedCallback);
            Modbus_COM = new Modbus_COM(changedCallback);
        }

        public Modbus_COM_LRUEntry(IModbus_COM_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            ((LRUDeviceInfo)LRUDeviceInfo).SaveTo(rootNode);
            ((Modbus_COM)Modbus_COM).SaveTo(rootNode);
        }

        public ILRUDeviceInfo LRUDeviceInfo { get; private set; }

        public IModbus_COM Modbus_COM { get; private set; }

        public void Initialize(IModbus_COM_LRUEntry master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbus_COM_LRUEntry master)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).InitializeSilent(master.LRUDeviceInfo);
            ((Modbus_COM)Modbus_COM).InitializeSilent(master.Modbus_COM);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).LoadFromSilent(rootNode);
            ((Modbus_COM)Modbus_COM).LoadFromSilent(rootNode);
        }
    }
}
