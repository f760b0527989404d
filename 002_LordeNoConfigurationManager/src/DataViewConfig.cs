/*
 * Keeps the data view settings: two panel expansion flags, the export column delimiter and decimal
 * separator, and a list of DataViewChannelConfig children. SaveTo writes a "DataView" element
 * whose children come in the order flags, channel entries, delimiter, separator. LoadFromSilent
 * reads that element back and hands the channel entries to DataViewChannelConfig.LoadListFrom.
 * Every child is created with this object's ChangedCallback, so an edit on a channel goes to the
 * same callback as an edit here. The list changes only through the Add, Delete and Clear methods,
 * and each of them calls Changed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Data view settings: panels, shown channels and the export format.
    /// </summary>
    public class DataViewConfig : ConfigurationBase, IDataViewConfig
    {
        private const string NODE_ROOT = "DataView";

        private const string NODE_ISCONFIGURATIONEXPANDED = "IsConfigurationExpanded";
        private const string NODE_ISEXPORTDATAEXPANDED = "IsExportDataExpanded";
        private const string NODE_COLUMNDELIMITER = "ColumnDelimiter";
        private const string NODE_DECIMALSEPARATOR = "DecimalSeparator";

        private bool m_IsConfigurationExpanded;
        private bool m_IsExportDataExpanded;
        private string m_ColumnDelimiter;
        private string m_DecimalSeparator;
        /// <summary>
        /// Holds only DataViewChannelConfig instances, because every path that fills it creates
        /// them itself. SaveTo relies on this for its cast.
        /// </summary>
        private List<IDataViewChannelConfig> m_ChannelConfigs;

        public DataViewConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_IsConfigurationExpanded = false;
            m_IsExportDataExpanded = false;
            m_ChannelConfigs = new List<IDataViewChannelConfig>();
            m_ColumnDelimiter = string.Empty;
            m_DecimalSeparator = string.Empty;
        }

        public DataViewConfig(IDataViewConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Reads the "DataView" child of parentNode without calling Changed, and replaces the whole
        /// channel list.
        /// </summary>
        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_ISCONFIGURATIONEXPANDED, IsConfigurationExpanded);
            XmlUtilities.AppendNode(rootNode, NODE_ISEXPORTDATAEXPANDED, IsExportDataExpanded);
            // The cast holds because every list entry is created inside this class as a
            // DataViewChannelConfig.
            foreach (IDataViewChannelConfig item in m_ChannelConfigs)
            {
                ((DataViewChannelConfig)item).SaveTo(rootNode);
            }
            XmlUtilities.AppendNode(rootNode, NODE_COLUMNDELIMITER, ColumnDelimiter);
            XmlUtilities.AppendNode(rootNode, NODE_DECIMALSEPARATOR, DecimalSeparator);
        }

        public bool IsConfigurationExpanded
        {
            get { return m_IsConfigurationExpanded; }
            set
            {
                if (m_IsConfigurationExpanded == value) return;
                bool oldValue = m_IsConfigurationExpanded;
                m_IsConfigurationExpanded = value;
                Changed(NODE_ISCONFIGURATIONEXPANDED, oldValue, value);
            }
        }

        public bool IsExportDataExpanded
        {
            get { return m_IsExportDataExpanded; }
            set
            {
                if (m_IsExportDataExpanded == value) return;
                bool oldValue = m_IsExportDataExpanded;
                m_IsExportDataExpanded = value;
                Changed(NODE_ISEXPORTDATAEXPANDED, oldValue, value);
            }
        }

        /// <summary>
        /// Returns a read-only wrapper over the live list. Callers see later additions but cannot
        /// add or remove, so every list change goes through the methods below and calls Changed.
        /// </summary>
        public IList<IDataViewChannelConfig> ChannelConfigs
        {
            get { return m_ChannelConfigs.AsReadOnly(); }
        }

        public IDataViewChannelConfig AddNewChannelConfig()
        {
            // The new entry starts with the defaults (empty channel name, hidden) and shares this
            // object's callback.
            IDataViewChannelConfig item = new DataViewChannelConfig(ChangedCallback);
            m_ChannelConfigs.Add(item);
            Changed("AddNewChannelConfig", null, null);
            return item;
        }

        /// <summary>
        /// Adds a copy of master, not master itself, so later edits to master do not reach this
        /// list.
        /// </summary>
        public IDataViewChannelConfig AddNewChannelConfig(IDataViewChannelConfig master)
        {
            IDataViewChannelConfig item = new DataViewChannelConfig(master, ChangedCallback);
            m_ChannelConfigs.Add(item);
            Changed("AddNewChannelConfig", null, null);
            return item;
        }

        /// <summary>
        /// Changed is called whether or not the item was in the list. ret tells the caller whether
        /// anything was removed.
        /// </summary>
        public bool DeleteChannelConfig(IDataViewChannelConfig item)
        {
            bool ret = m_ChannelConfigs.Remove(item);
            Changed("DeleteChannelConfig", null, null);
            return ret;
        }

        /// <summary>
        /// Calls Changed even when the list was already empty.
        /// </summary>
        public void ClearChannelConfigs()
        {
            m_ChannelConfigs.Clear();
            Changed("ClearChannelConfigs", null, null);
        }

        public string ColumnDelimiter
        {
            get { return m_ColumnDelimiter; }
            set
            {
                if (m_ColumnDelimiter == value) return;
                string oldValue = m_ColumnDelimiter;
                m_ColumnDelimiter = value;
                Changed(NODE_COLUMNDELIMITER, oldValue, value);
            }
        }

        public string DecimalSeparator
        {
            get { return m_DecimalSeparator; }
            set
            {
                if (m_DecimalSeparator == value) return;
                string oldValue = m_DecimalSeparator;
                m_DecimalSeparator = value;
                Changed(NODE_DECIMALSEPARATOR, oldValue, value);
            }
        }

        public void Initialize(IDataViewConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Builds a new list of copies, so this object never shares channel entries with master.
        /// The fields are written directly, so no Changed is called.
        /// </summary>
        public void InitializeSilent(IDataViewConfig master)
        {
            m_IsConfigurationExpanded = master.IsConfigurationExpanded;
            m_IsExportDataExpanded = master.IsExportDataExpanded;
            m_ChannelConfigs = new List<IDataViewChannelConfig>();
            foreach (IDataViewChannelConfig item in master.ChannelConfigs)
            {
                m_ChannelConfigs.Add(new DataViewChannelConfig(item, ChangedCallback));
            }
            m_ColumnDelimiter = master.ColumnDelimiter;
            m_DecimalSeparator = master.DecimalSeparator;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_ISCONFIGURATIONEXPANDED, out m_IsConfigurationExpanded);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISEXPORTDATAEXPANDED, out m_IsExportDataExpanded);
            // The channel entries are direct children of the same "DataView" element, because
            // SaveTo appends them there. The previous list is replaced, not merged.
            m_ChannelConfigs = DataViewChannelConfig.LoadListFrom(rootNode, ChangedCallback);
            XmlUtilities.ReadSubnode(rootNode, NODE_COLUMNDELIMITER, out m_ColumnDelimiter);
            XmlUtilities.ReadSubnode(rootNode, NODE_DECIMALSEPARATOR, out m_DecimalSeparator);
        }
    }
}
