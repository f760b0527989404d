using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current V25_Bluetooth settings and the recently used devices.
    /// </summary>
    public class V25_Bluetooth_Config : ConfigurationBase, IV25_Bluetooth_Config
    {
        private const string NODE_ROOT = "V25_Bluetooth_Config";

        private List<IV25_Bluetooth_LRUEntry> m_LRUs;

        public V25_Bluetooth_Config(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            CurrentConfig = new V25_Bluetooth(changedCallback);
            m_LRUs = new List<IV25_Bluetooth_LRUEntry>();
        }

        public V25_Bluetooth_Config(IV25_Bluetooth_Config master, Action<ChangedArgs> changedCallback)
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

            ((V25_Bluetooth)CurrentConfig).SaveTo(rootNode);
            foreach (IV25_Bluetooth_LRUEntry item in m_LRUs)
            {
                ((V25_Bluetooth_LRUEntry)item).SaveTo(rootNode);
            }
        }

        public IV25_Bluetooth CurrentConfig { get; private set; }

        public IList<IV25_Bluetooth_LRUEntry> LRUs
        {
            get { return m_LRUs.AsReadOnly(); }
        }

        public IV25_Bluetooth_LRUEntry AddNewLRU()
        {
            IV25_Bluetooth_LRUEntry item = new V25_Bluetooth_LRUEntry(ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public IV25_Bluetooth_LRUEntry AddNewLRU(IV25_Bluetooth_LRUEntry master)
        {
            IV25_Bluetooth_LRUEntry item = new V25_Bluetooth_LRUEntry(master, ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public bool DeleteLRU(IV25_Bluetooth_LRUEntry item)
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

        public void Initialize(IV25_Bluetooth_Config master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IV25_Bluetooth_Config master)
        {
            ((V25_Bluetooth)CurrentConfig).InitializeSilent(master.CurrentConfig);
            m_LRUs = new List<IV25_Bluetooth_LRUEntry>();
            foreach (IV25_Bluetooth_LRUEntry item in master.LRUs)
            {
                m_LRUs.Add(new V25_Bluetooth_LRUEntry(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((V25_Bluetooth)CurrentConfig).LoadFromSilent(rootNode);
            m_LRUs = V25_Bluetooth_LRUEntry.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
