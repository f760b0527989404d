using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the V25_TCP settings.
    /// </summary>
    public class V25_TCP_LRUEntry : ConfigurationBase, IV25_TCP_LRUEntry
    {
        private const string NODE_ROOT = "V25_TCP_LRUEntry";

        public static List<IV25_TCP_LRUEntry> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IV25_TCP_LRUEntry> list = new List<IV25_TCP_LRUEntry>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                V25_TCP_LRUEntry config = new V25_TCP_LRUEntry(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public V25_TCP_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            LRUDeviceInfo = new LRUDeviceInfo(changedCallback);
            V25_TCP = new V25_TCP(changedCallback);
        }

        public V25_TCP_LRUEntry(IV25_TCP_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            ((LRUDeviceInfo)LRUDeviceInfo).SaveTo(rootNode);
            ((V25_TCP)V25_TCP).SaveTo(rootNode);
        }

        public ILRUDeviceInfo LRUDeviceInfo { get; private set; }

        public IV25_TCP V25_TCP { get; private set; }

        public void Initialize(IV25_TCP_LRUEntry master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IV25_TCP_LRUEntry master)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).InitializeSilent(master.LRUDeviceInfo);
            ((V25_TCP)V25_TCP).InitializeSilent(master.V25_TCP);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).LoadFromSilent(rootNode);
            ((V25_TCP)V25_TCP).LoadFromSilent(rootNode);
        }
    }
}
