using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current Arm_TCP settings and the recently used devices.
    /// </summary>
    public class Arm_TCP_Config : ConfigurationBase, IArm_TCP_Config
    {
        private const string NODE_ROOT = "Arm_TCP_Config";

        private List<IArm_TCP_LRUEntry> m_LRUs;

        public Arm_TCP_Config(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            CurrentConfig = new Arm_TCP(changedCallback);
            m_LRUs = new List<IArm_TCP_LRUEntry>();
        }

        public Arm_TCP_Config(IArm_TCP_Config master, Action<ChangedArgs> changedCallback)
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

            ((Arm_TCP)CurrentConfig).SaveTo(rootNode);
            foreach (IArm_TCP_LRUEntry item in m_LRUs)
            {
                ((Arm_TCP_LRUEntry)item).SaveTo(rootNode);
            }
        }

        public IArm_TCP CurrentConfig { get; private set; }

        public IList<IArm_TCP_LRUEntry> LRUs
        {
            get { return m_LRUs.AsReadOnly(); }
        }

        public IArm_TCP_LRUEntry AddNewLRU()
        {
            IArm_TCP_LRUEntry item = new Arm_TCP_LRUEntry(ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public IArm_TCP_LRUEntry AddNewLRU(IArm_TCP_LRUEntry master)
        {
            IArm_TCP_LRUEntry item = new Arm_TCP_LRUEntry(master, ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public bool DeleteLRU(IArm_TCP_LRUEntry item)
        {
            bool ret = m_LRUs.Remove(item);
            Changed("DeleteLRU", null, null);
            return ret;
        }

        public void ClearLRUs()
        {
            m_LRUs.Clear();
            Changed("ClearLRUs", null, null);
        }

        public void Initialize(IArm_TCP_Config master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IArm_TCP_Config master)
        {
            ((Arm_TCP)CurrentConfig).InitializeSilent(master.CurrentConfig);
            m_LRUs = new List<IArm_TCP_LRUEntry>();
            foreach (IArm_TCP_LRUEntry item in master.LRUs)
            {
                m_LRUs.Add(new Arm_TCP_LRUEntry(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((Arm_TCP)CurrentConfig).LoadFromSilent(rootNode);
            m_LRUs = Arm_TCP_LRUEntry.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
