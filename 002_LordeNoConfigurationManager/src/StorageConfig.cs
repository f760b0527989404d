/*
 * Remembers two directory paths, one for configuration files and one for data files, and stores
 * them in a Storage XML element. LoadFromSilent finds that element under the given parent and
 * reads both paths from it, SaveTo appends it with both paths, and the copy methods take the paths
 * from another IStorageConfig. The setters call Changed only when the path text differs, while
 * loading and silent copying write the fields directly.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Last directories used for configuration and data files.
    /// </summary>
    public class StorageConfig : ConfigurationBase, IStorageConfig
    {
        private const string NODE_ROOT = "Storage";

        private const string NODE_LASTDIRECTORYFORCONFIGURATIONFILES = "LastDirectoryForConfigurationFiles";
        private const string NODE_LASTDIRECTORYFORDATAFILES = "LastDirectoryForDataFiles";

        private string m_LastDirectoryForConfigurationFiles;
        private string m_LastDirectoryForDataFiles;

        public StorageConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // Both paths start as empty strings, not null, so setting string.Empty on a fresh
            // object makes no Changed call.
            m_LastDirectoryForConfigurationFiles = string.Empty;
            m_LastDirectoryForDataFiles = string.Empty;
        }

        public StorageConfig(IStorageConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // Reads both paths from the Storage element under the parent, without any Changed
            // call.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_LASTDIRECTORYFORCONFIGURATIONFILES, LastDirectoryForConfigurationFiles);
            XmlUtilities.AppendNode(rootNode, NODE_LASTDIRECTORYFORDATAFILES, LastDirectoryForDataFiles);
        }

        public string LastDirectoryForConfigurationFiles
        {
            get { return m_LastDirectoryForConfigurationFiles; }
            set
            {
                // Example: changing the path from cfg to data calls Changed with the node name,
                // cfg and data, and setting data again does nothing. The comparison is
                // case-sensitive, so changing cfg to Cfg counts as a change.
                if (m_LastDirectoryForConfigurationFiles == value) return;
                string oldValue = m_LastDirectoryForConfigurationFiles;
                m_LastDirectoryForConfigurationFiles = value;
                Changed(NODE_LASTDIRECTORYFORCONFIGURATIONFILES, oldValue, value);
            }
        }

        public string LastDirectoryForDataFiles
        {
            get { return m_LastDirectoryForDataFiles; }
            set
            {
                if (m_LastDirectoryForDataFiles == value) return;
                string oldValue = m_LastDirectoryForDataFiles;
                m_LastDirectoryForDataFiles = value;
                Changed(NODE_LASTDIRECTORYFORDATAFILES, oldValue, value);
            }
        }

        public void Initialize(IStorageConfig master)
        {
            InitializeSilent(master);
            // Changed is called once, after both paths are in place.
            Changed();
        }

        public void InitializeSilent(IStorageConfig master)
        {
            m_LastDirectoryForConfigurationFiles = master.LastDirectoryForConfigurationFiles;
            m_LastDirectoryForDataFiles = master.LastDirectoryForDataFiles;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_LASTDIRECTORYFORCONFIGURATIONFILES, out m_LastDirectoryForConfigurationFiles);
            XmlUtilities.ReadSubnode(rootNode, NODE_LASTDIRECTORYFORDATAFILES, out m_LastDirectoryForDataFiles);
        }
    }
}
