/*
 * Keeps one current settings object and an ordered list of recently used entries, and moves both
 * through XML or copies them from another instance of the same contract. SaveTo writes a root
 * element holding the current settings followed by each entry in list order, and LoadFromSilent
 * reads them back, building every entry with NewLRU. Copying refills the existing current settings
 * object but rebuilds the entries as new objects. Subclasses supply the entry factory and the two
 * accessors that pull settings and entries out of a master.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The current settings of one connection kind and the recently used devices, each with its
    /// own copy of those settings. TConfig, TSettings and TEntry are the contracts of the whole,
    /// of the settings and of one entry; TEntryImpl is the entry class this assembly builds.
    /// </summary>
    public abstract class LRUConfigBase<TConfig, TSettings, TEntry, TEntryImpl> : ConfigurationBase
        where TEntryImpl : LRUEntryBase<TEntry, TSettings>, TEntry
    {
        private readonly string m_NodeRoot;
        /// <summary>
        /// Element name of each entry. LoadFromInternal selects entries by this name, so it must
        /// match what the entry's own SaveTo writes.
        /// </summary>
        private readonly string m_LRUNodeRoot;

        private List<TEntry> m_LRUs;

        protected LRUConfigBase(string nodeRoot, string lruNodeRoot, TSettings currentConfig, Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_NodeRoot = nodeRoot;
            m_LRUNodeRoot = lruNodeRoot;
            CurrentConfig = currentConfig;
            m_LRUs = new List<TEntry>();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, m_NodeRoot);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, m_NodeRoot);

            ((IConfigurationNode<TSettings>)CurrentConfig).SaveTo(rootNode);
            foreach (TEntry item in m_LRUs)
            {
                ((TEntryImpl)item).SaveTo(rootNode);
            }
        }

        public TSettings CurrentConfig { get; private set; }

        public IList<TEntry> LRUs
        {
            // Returns a read-only wrapper over the live list, so callers can change the list only
            // through the Add, Delete and Clear methods.
            get { return m_LRUs.AsReadOnly(); }
        }

        public TEntry AddNewLRU()
        {
            TEntry item = NewLRU();
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        /// <summary>
        /// Adds a new object filled from master through InitializeSilent, not master itself.
        /// </summary>
        public TEntry AddNewLRU(TEntry master)
        {
            TEntryImpl item = NewLRU();
            item.InitializeSilent(master);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        /// <summary>
        /// Changed is called whether or not item was in the list; the return value tells which.
        /// </summary>
        public bool DeleteLRU(TEntry item)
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

        public void Initialize(TConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(TConfig master)
        {
            ((IConfigurationNode<TSettings>)CurrentConfig).InitializeSilent(CurrentConfigOf(master));
            // A fresh list replaces the old one, so a view taken earlier from LRUs still wraps the
            // old list and does not see the copies.
            m_LRUs = new List<TEntry>();
            foreach (TEntry item in LRUsOf(master))
            {
                TEntryImpl copy = NewLRU();
                copy.InitializeSilent(item);
                m_LRUs.Add(copy);
            }
        }

        /// <summary>
        /// A new entry with this object's change callback.
        /// </summary>
        protected abstract TEntryImpl NewLRU();

        protected abstract TSettings CurrentConfigOf(TConfig master);

        protected abstract IList<TEntry> LRUsOf(TConfig master);

        private void LoadFromInternal(XmlNode rootNode)
        {
            ((IConfigurationNode<TSettings>)CurrentConfig).LoadFromSilent(rootNode);
            // Entries are gathered in a separate list and assigned only after every one has
            // loaded. A failure part way leaves the old entries in place, although CurrentConfig
            // has already been reloaded.
            List<TEntry> list = new List<TEntry>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(rootNode, m_LRUNodeRoot))
            {
                TEntryImpl item = NewLRU();
                item.LoadFromInternal(node);
                list.Add(item);
            }

            m_LRUs = list;
        }
    }
}
