using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current V25_COM settings and the recently used devices.
    /// </summary>
    public class V25_COM_Config : ConfigurationBase, IV25_COM_Config
    {
        private const string NODE_ROOT = "V25_COM_Config";

        private List<IV25_COM_LRUEntry> m_LRUs;

        public V25_COM_Config(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            CurrentConfig = new V25_COM(changedCallback);
            m_LRUs = new List<IV25_COM_LRUEntry>();
        }

        public V25_COM_Config(IV25_COM_Config master, Action<ChangedArgs> changedCallback)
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

            ((V25_COM)CurrentConfig).SaveTo(rootNode);
            foreach (IV25_COM_LRUEntry item in m_LRUs)
            {
                ((V25_COM_LRUEntry)item).SaveTo(rootNode);
            }
        }

        public IV25_COM CurrentConfig { get; private set; }

        public IList<IV25_COM_LRUEntry> LRUs
        {
            get { return m_LRUs.AsReadOnly(); }
        }

        public IV25_COM_LRUEntry AddNewLRU()
        {
            IV25_COM_LRUEntry item = new V25_COM_LRUEntry(ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public IV25_COM_LRUEntry AddNewLRU(IV25_COM_LRUEntry master)
        {
            IV25_COM_LRUEntry item = new V25_COM_LRUEntry(master, ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public bool DeleteLRU(IV25_COM_LRUEntry item)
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

        public void Initialize(IV25_COM_Config master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IV25_COM_Config master)
        {
            ((V25_COM)CurrentConfig).InitializeSilent(master.CurrentConfig);
            m_LRUs = new List<IV25_COM_LRUEntry>();
            foreach (IV25_COM_LRUEntry item in master.LRUs)
            {
                m_LRUs.Add(new V25_COM_LRUEntry(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((V25_COM)CurrentConfig).LoadFromSilent(rootNode);
            m_LRUs = V25_COM_LRUEntry.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
