using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used device with its own copy of the Arm_TCP settings.
    /// </summary>
    public class Arm_TCP_LRUEntry : ConfigurationBase, IArm_TCP_LRUEntry
    {
        private const string NODE_ROOT = "Arm_TCP_LRUEntry";

        public static List<IArm_TCP_LRUEntry> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IArm_TCP_LRUEntry> list = new List<IArm_TCP_LRUEntry>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                Arm_TCP_LRUEntry config = new Arm_TCP_LRUEntry(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public Arm_TCP_LRUEntry(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            LRUDeviceInfo = new LRUDeviceInfo(changedCallback);
            Arm_TCP = new Arm_TCP(changedCallback);
        }

        public Arm_TCP_LRUEntry(IArm_TCP_LRUEntry master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            ((LRUDeviceInfo)LRUDeviceInfo).SaveTo(rootNode);
            ((Arm_TCP)Arm_TCP).SaveTo(rootNode);
        }

        public ILRUDeviceInfo LRUDeviceInfo { get; private set; }

        public IArm_TCP Arm_TCP { get; private set; }

        public void Initialize(IArm_TCP_LRUEntry master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IArm_TCP_LRUEntry master)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).InitializeSilent(master.LRUDeviceInfo);
            ((Arm_TCP)Arm_TCP).InitializeSilent(master.Arm_TCP);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((LRUDeviceInfo)LRUDeviceInfo).LoadFromSilent(rootNode);
            ((Arm_TCP)Arm_TCP).LoadFromSilent(rootNode);
        }
    }
}
