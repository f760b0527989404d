using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current Modbus_COM settings and the recently used devices.
    /// </summary>
    public class Modbus_COM_Config : ConfigurationBase, IModbus_COM_Config
    {
        private const string NODE_ROOT = "Modbus_COM_Config";

        private List<IModbus_COM_LRUEntry> m_LRUs;

        public Modbus_COM_Config(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            CurrentConfig = new Modbus_COM(changedCallback);
            m_LRUs = new List<IModbus_COM_LRUEntry>();
        }

        public Modbus_COM_Config(IModbus_COM_Config master, Action<ChangedArgs> changedCallback)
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

            ((Modbus_COM)CurrentConfig).SaveTo(rootNode);
            foreach (IModbus_COM_LRUEntry item in m_LRUs)
            {
                ((Modbus_COM_LRUEntry)item).SaveTo(rootNode);
            }
        }

        public IModbus_COM CurrentConfig { get; private set; }

        public IList<IModbus_COM_LRUEntry> LRUs
        {
            get { return m_LRUs.AsReadOnly(); }
        }

        public IModbus_COM_LRUEntry AddNewLRU()
        {
            IModbus_COM_LRUEntry item = new Modbus_COM_LRUEntry(ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public IModbus_COM_LRUEntry AddNewLRU(IModbus_COM_LRUEntry master)
        {
            IModbus_COM_LRUEntry item = new Modbus_COM_LRUEntry(master, ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public bool DeleteLRU(IModbus_COM_LRUEntry item)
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

        public void Initialize(IModbus_COM_Config master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbus_COM_Config master)
        {
            ((Modbus_COM)CurrentConfig).InitializeSilent(master.CurrentConfig);
            m_LRUs = new List<IModbus_COM_LRUEntry>();
            foreach (IModbus_COM_LRUEntry item in master.LRUs)
            {
                m_LRUs.Add(new Modbus_COM_LRUEntry(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((Modbus_COM)CurrentConfig).LoadFromSilent(rootNode);
            m_LRUs = Modbus_COM_LRUEntry.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
