/*
 * Owns an ordered list of column objects and maps it to a ModbusColumns element with one
 * ModbusColumn child per column. Each column is created here with this object's ChangedCallback,
 * whether it is added empty, copied from another column, copied from a master list or loaded from
 * XML. Loading and copying replace the whole list instead of editing it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The logger columns scanned over Modbus.
    /// </summary>
    public class ModbusColumnsConfig : ConfigurationBase, IModbusColumnsConfig
    {
        private const string NODE_ROOT = "ModbusColumns";

        private List<IModbusColumnConfig> m_ModbusColumns;

        public ModbusColumnsConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_ModbusColumns = new List<IModbusColumnConfig>();
        }

        public ModbusColumnsConfig(IModbusColumnsConfig master, Action<ChangedArgs> changedCallback)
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

            // The cast requires every item to be a ModbusColumnConfig. This holds because items
            // enter the private list only through this class's methods.
            foreach (IModbusColumnConfig item in m_ModbusColumns)
            {
                ((ModbusColumnConfig)item).SaveTo(rootNode);
            }
        }

        public IList<IModbusColumnConfig> ModbusColumns
        {
            // Returns a read-only view over the current list. InitializeSilent and loading swap in
            // a new list, so a view taken before them does not see the new columns.
            get { return m_ModbusColumns.AsReadOnly(); }
        }

        public IModbusColumnConfig AddNewModbusColumn()
        {
            IModbusColumnConfig item = new ModbusColumnConfig(ChangedCallback);
            m_ModbusColumns.Add(item);
            Changed("AddNewModbusColumn", null, null);
            return item;
        }

        public IModbusColumnConfig AddNewModbusColumn(IModbusColumnConfig master)
        {
            // Adds a copy of master built by the copying constructor, not master itself.
            IModbusColumnConfig item = new ModbusColumnConfig(master, ChangedCallback);
            m_ModbusColumns.Add(item);
            Changed("AddNewModbusColumn", null, null);
            return item;
        }

        public bool DeleteModbusColumn(IModbusColumnConfig item)
        {
            // Changed is called even when item was not in the list.
            bool ret = m_ModbusColumns.Remove(item);
            Changed("DeleteModbusColumn", null, null);
            return ret;
        }

        public void ClearModbusColumns()
        {
            m_ModbusColumns.Clear();
            Changed("ClearModbusColumns", null, null);
        }

        public void Initialize(IModbusColumnsConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IModbusColumnsConfig master)
        {
            m_ModbusColumns = new List<IModbusColumnConfig>();
            foreach (IModbusColumnConfig item in master.ModbusColumns)
            {
                m_ModbusColumns.Add(new ModbusColumnConfig(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // The loaded list replaces the old one. An element with no ModbusColumn children
            // leaves the list empty.
            m_ModbusColumns = ModbusColumnConfig.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
