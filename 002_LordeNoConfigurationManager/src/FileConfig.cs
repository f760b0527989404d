/*
 * Holds a list of recently used file series and stores it as a "FileConfig" element with one
 * FileSeriesLRUEntryConfig element per entry, in list order. Entries are created only inside this
 * class, from defaults, from a copy of a master or from XML, and each shares this object's
 * ChangedCallback. The list changes only through AddNewLRU, DeleteLRU and ClearLRUs, and each of
 * them calls Changed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Recently used measurement series from files.
    /// </summary>
    public class FileConfig : ConfigurationBase, IFileConfig
    {
        private const string NODE_ROOT = "FileConfig";

        /// <summary>
        /// Nothing here limits the number of entries or removes duplicates. New entries are
        /// appended at the end.
        /// </summary>
        private List<IFileSeriesLRUEntryConfig> m_LRUs;

        public FileConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_LRUs = new List<IFileSeriesLRUEntryConfig>();
        }

        public FileConfig(IFileConfig master, Action<ChangedArgs> changedCallback)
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

            // The cast holds because every entry in m_LRUs is created in this class as a
            // FileSeriesLRUEntryConfig.
            foreach (IFileSeriesLRUEntryConfig item in m_LRUs)
            {
                ((FileSeriesLRUEntryConfig)item).SaveTo(rootNode);
            }
        }

        public IList<IFileSeriesLRUEntryConfig> LRUs
        {
            // A read-only view of the live list, so callers must use the methods below to change
            // it.
            get { return m_LRUs.AsReadOnly(); }
        }

        public IFileSeriesLRUEntryConfig AddNewLRU()
        {
            IFileSeriesLRUEntryConfig item = new FileSeriesLRUEntryConfig(ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        public IFileSeriesLRUEntryConfig AddNewLRU(IFileSeriesLRUEntryConfig master)
        {
            IFileSeriesLRUEntryConfig item = new FileSeriesLRUEntryConfig(master, ChangedCallback);
            m_LRUs.Add(item);
            Changed("AddNewLRU", null, null);
            return item;
        }

        /// <summary>
        /// Changed is called even if item was not found. The return value reports whether it was
        /// removed.
        /// </summary>
        public bool DeleteLRU(IFileSeriesLRUEntryConfig item)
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

        public void Initialize(IFileConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Replaces the list with new copies of master's entries, so edits to them do not reach
        /// master. No Changed is called.
        /// </summary>
        public void InitializeSilent(IFileConfig master)
        {
            m_LRUs = new List<IFileSeriesLRUEntryConfig>();
            foreach (IFileSeriesLRUEntryConfig item in master.LRUs)
            {
                m_LRUs.Add(new FileSeriesLRUEntryConfig(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            m_LRUs = FileSeriesLRUEntryConfig.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
