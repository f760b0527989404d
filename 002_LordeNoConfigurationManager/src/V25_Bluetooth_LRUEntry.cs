using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the V25_Bluetooth settings.
    /// </summary>
    public class V25_Bluetooth_LRUEntry : ConfigurationBase, IV25_Bluetooth_LRUEntry
    {
        private const string NODE_ROOT = "V25_Bluetooth_LRUEntry";

        public static List<IV25_Bluetooth_LRUEntry> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IV25_Bluetooth_LRUEntry> list = new List<IV25_Bluetooth_LRUEntry>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                V25_Bluetooth_LRUEntry config = new V25_Bluetooth_LRUEntry(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public V25_Bluetooth_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            LRUDeviceInfo = new LRUDeviceInfo(changedCallback);
            V25_Bluetooth = new V25_Bluetooth(changedCallback);
        }

        public V25_Bluetooth_LRUEntry(IV25_Bluetooth_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            ((LRUDeviceInfo)LRUDeviceInfo).SaveTo(rootNode);
            ((V25_Bluetooth)V25_Bluetooth).SaveTo(rootNode);
        }

        public ILRUDeviceInfo LRUDeviceInfo { get; private set; }

        public IV25_Bluetooth V25_Bluetooth { get; private set; }

        public void Initialize(IV25_Bluetooth_LRUEntry master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IV25_Bluetooth_LRUEntry master)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).InitializeSilent(master.LRUDeviceInfo);
            ((V25_Bluetooth)V25_Bluetooth).InitializeSilent(master.V25_Bluetooth);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).LoadFromSilent(rootNode);
            ((V25_Bluetooth)V25_Bluetooth).LoadFromSilent(rootNode);
        }
    }
}
