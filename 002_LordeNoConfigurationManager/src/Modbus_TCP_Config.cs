using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current Modbus_TCP settings and the recently used devices.
    /// </summary>
    public class Modbus_TCP_Config : ConfigurationBase, IModbus_TCP_Config
    {
        private const string NODE_ROOT = "Modbus_TCP_Config";

        private List<IModbus_TCP_LRUEntry> m_LRUs;

        public Modbus_TCP_Config(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            CurrentConfig = new Modbus_TCP(changedCallback);
            m_LRUs = new List<IModbus_TCP_LRUEntry>();
        }

        public Modbus_TCP_Config(IModbus_TCP_Config master, Action<ChangedArgs> changedCallback)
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

            ((Modbus_TCP)CurrentConfig).SaveTo(rootNode);
            foreach (IModbus_TCP_LRUEntry item in m_LRUs)
            {
                ((Modbus_TCP_LRUEntry)item).SaveTo(rootNode);
            }
        }

        public IModbus_TCP CurrentConfig { get; private set; }

        public IList<IModbus_TCP_LRUEntry> LRUs
        {
            get { return m_LRUs.AsReadOnly(); }
        }

        public IModbus_TCP_LRUEntry AddNewLRU()
        {
            IModbus_TCP_LRUEntry item = new Modbus_TCP_LRUEntry(ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public IModbus_TCP_LRUEntry AddNewLRU(IModbus_TCP_LRUEntry master)
        {
            IModbus_TCP_LRUEntry item = new Modbus_TCP_LRUEntry(master, ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public bool DeleteLRU(IModbus_TCP_LRUEntry item)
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

        public void Initialize(IModbus_TCP_Config master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbus_TCP_Config master)
        {
            ((Modbus_TCP)CurrentConfig).InitializeSilent(master.CurrentConfig);
            m_LRUs = new List<IModbus_TCP_LRUEntry>();
            foreach (IModbus_TCP_LRUEntry item in master.LRUs)
            {
                m_LRUs.Add(new Modbus_TCP_LRUEntry(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((Modbus_TCP)CurrentConfig).LoadFromSilent(rootNode);
            m_LRUs = Modbus_TCP_LRUEntry.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
