using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the Modbus_TCP settings.
    /// </summary>
    public class Modbus_TCP_LRUEntry : ConfigurationBase, IModbus_TCP_LRUEntry
    {
        private const string NODE_ROOT = "Modbus_TCP_LRUEntry";

        public static List<IModbus_TCP_LRUEntry> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IModbus_TCP_LRUEntry> list = new List<IModbus_TCP_LRUEntry>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                Modbus_TCP_LRUEntry config = new Modbus_TCP_LRUEntry(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public Modbus_TCP_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            LRUDeviceInfo = new LRUDeviceInfo(changedCallback);
            Modbus_TCP = new Modbus_TCP(changedCallback);
        }

        public Modbus_TCP_LRUEntry(IModbus_TCP_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            ((LRUDeviceInfo)LRUDeviceInfo).SaveTo(rootNode);
            ((Modbus_TCP)Modbus_TCP).SaveTo(rootNode);
        }

        public ILRUDeviceInfo LRUDeviceInfo { get; private set; }

        public IModbus_TCP Modbus_TCP { get; private set; }

        public void Initialize(IModbus_TCP_LRUEntry master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbus_TCP_LRUEntry master)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).InitializeSilent(master.LRUDeviceInfo);
            ((Modbus_TCP)Modbus_TCP).InitializeSilent(master.Modbus_TCP);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).LoadFromSilent(rootNode);
            ((Modbus_TCP)Modbus_TCP).LoadFromSilent(rootNode);
        }
    }
}
