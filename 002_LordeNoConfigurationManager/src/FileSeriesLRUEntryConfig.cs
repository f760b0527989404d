/*
 * Describes one recently used series: file, index, point count, channel text and comment, stored
 * as an "LRUSeries" element with one child per field. FileConfig creates these through
 * LoadListFrom or the constructors and saves them through SaveTo. The element order in SaveTo
 * matches the order LoadFromInternal reads them. The setters call the inherited Changed only when
 * the value really differs, while loading and the silent copy write the fields directly.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One recently used measurement series of a file.
    /// </summary>
    public class FileSeriesLRUEntryConfig : ConfigurationBase, IFileSeriesLRUEntryConfig
    {
        private const string NODE_ROOT = "LRUSeries";

        private const string NODE_FILE = "File";
        private const string NODE_INDEX = "Index";
        private const string NODE_POINTS = "Points";
        private const string NODE_CHANNELS = "Channels";
        private const string NODE_COMMENT = "Comment";

        private string m_File;
        private int m_Index;
        private int m_Points;
        private string m_Channels;
        private string m_Comment;

        /// <summary>
        /// Turns each "LRUSeries" child of parentNode into an instance in the order GetSubnodes
        /// returns them. The result is a new list on every call.
        /// </summary>
        public static List<IFileSeriesLRUEntryConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IFileSeriesLRUEntryConfig> list = new List<IFileSeriesLRUEntryConfig>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                FileSeriesLRUEntryConfig config = new FileSeriesLRUEntryConfig(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        /// <summary>
        /// A new entry has empty strings and an index and point count of zero.
        /// </summary>
        public FileSeriesLRUEntryConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_File = string.Empty;
            m_Index = 0;
            m_Points = 0;
            m_Channels = string.Empty;
            m_Comment = string.Empty;
        }

        /// <summary>
        /// Copies master through InitializeSilent, so creating the copy calls no Changed.
        /// </summary>
        public FileSeriesLRUEntryConfig(IFileSeriesLRUEntryConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_FILE, File);
            XmlUtilities.AppendNode(rootNode, NODE_INDEX, Index);
            XmlUtilities.AppendNode(rootNode, NODE_POINTS, Points);
            XmlUtilities.AppendNode(rootNode, NODE_CHANNELS, Channels);
            XmlUtilities.AppendNode(rootNode, NODE_COMMENT, Comment);
        }

        public string File
        {
            get { return m_File; }
            set
            {
                // String == is ordinal and case-sensitive, so "a.txt" and "A.txt" count as
                // different values and the change calls Changed.
                if (m_File == value) return;
                string oldValue = m_File;
                m_File = value;
                Changed(NODE_FILE, oldValue, value);
            }
        }

        public int Index
        {
            get { return m_Index; }
            set
            {
                // There is no range check, so negative or zero values are stored and saved as
                // given. Points behaves the same way.
                if (m_Index == value) return;
                int oldValue = m_Index;
                m_Index = value;
                Changed(NODE_INDEX, oldValue, value);
            }
        }

        public int Points
        {
            get { return m_Points; }
            set
            {
                if (m_Points == value) return;
                int oldValue = m_Points;
                m_Points = value;
                Changed(NODE_POINTS, oldValue, value);
            }
        }

        public string Channels
        {
            get { return m_Channels; }
            set
            {
                if (m_Channels == value) return;
                string oldValue = m_Channels;
                m_Channels = value;
                Changed(NODE_CHANNELS, oldValue, value);
            }
        }

        public string Comment
        {
            get { return m_Comment; }
            set
            {
                if (m_Comment == value) return;
                string oldValue = m_Comment;
                m_Comment = value;
                Changed(NODE_COMMENT, oldValue, value);
            }
        }

        /// <summary>
        /// Copies silently, then calls a single parameterless Changed for the whole entry.
        /// </summary>
        public void Initialize(IFileSeriesLRUEntryConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IFileSeriesLRUEntryConfig master)
        {
            m_File = master.File;
            m_Index = master.Index;
            m_Points = master.Points;
            m_Channels = master.Channels;
            m_Comment = master.Comment;
        }

        /// <summary>
        /// The field order mirrors SaveTo. The out parameters bypass the setters, so loading never
        /// calls Changed.
        /// </summary>
        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_FILE, out m_File);
            XmlUtilities.ReadSubnode(rootNode, NODE_INDEX, out m_Index);
            XmlUtilities.ReadSubnode(rootNode, NODE_POINTS, out m_Points);
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNELS, out m_Channels);
            XmlUtilities.ReadSubnode(rootNode, NODE_COMMENT, out m_Comment);
        }
    }
}
