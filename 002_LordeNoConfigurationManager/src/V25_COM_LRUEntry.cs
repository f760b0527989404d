using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the V25_COM settings.
    /// </summary>
    public class V25_COM_LRUEntry : ConfigurationBase, IV25_COM_LRUEntry
    {
        private const string NODE_ROOT = "V25_COM_LRUEntry";

        public static List<IV25_COM_LRUEntry> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IV25_COM_LRUEntry> list = new List<IV25_COM_LRUEntry>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                V25_COM_LRUEntry config = new V25_COM_LRUEntry(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public V25_COM_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            LRUDeviceInfo = new LRUDeviceInfo(changedCallback);
            V25_COM = new V25_COM(changedCallback);
        }

        public V25_COM_LRUEntry(IV25_COM_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            ((LRUDeviceInfo)LRUDeviceInfo).SaveTo(rootNode);
            ((V25_COM)V25_COM).SaveTo(rootNode);
        }

        public ILRUDeviceInfo LRUDeviceInfo { get; private set; }

        public IV25_COM V25_COM { get; private set; }

        public void Initialize(IV25_COM_LRUEntry master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IV25_COM_LRUEntry master)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).InitializeSilent(master.LRUDeviceInfo);
            ((V25_COM)V25_COM).InitializeSilent(master.V25_COM);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).LoadFromSilent(rootNode);
            ((V25_COM)V25_COM).LoadFromSilent(rootNode);
        }
    }
}
