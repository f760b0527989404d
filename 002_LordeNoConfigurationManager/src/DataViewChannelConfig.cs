/*
 * Holds one channel name and a show flag for the data view, stored as one "DataViewChannelConfig"
 * XML element with "Channel" and "ShowChannel" children. Instances are read from XML only through
 * the static LoadListFrom, which reads every such element under a parent, and SaveTo writes the
 * same element back. The setters report edits through the inherited Changed, while loading and
 * InitializeSilent write the fields directly and report nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Whether one channel is shown in the data view.
    /// </summary>
    public class DataViewChannelConfig : ConfigurationBase, IDataViewChannelConfig
    {
        private const string NODE_ROOT = "DataViewChannelConfig";

        private const string NODE_CHANNEL = "Channel";
        private const string NODE_SHOWCHANNEL = "ShowChannel";

        private string m_Channel;
        private bool m_ShowChannel;

        /// <summary>
        /// Creates one instance per matching child element, each sharing the same changedCallback.
        /// The list is new on every call, so it is never null, and it stays empty when no child
        /// matches.
        /// </summary>
        public static List<IDataViewChannelConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IDataViewChannelConfig> list = new List<IDataViewChannelConfig>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                DataViewChannelConfig config = new DataViewChannelConfig(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        /// <summary>
        /// The defaults are an empty channel name and a hidden channel, and Changed is not called.
        /// </summary>
        public DataViewChannelConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Channel = string.Empty;
            m_ShowChannel = false;
        }

        /// <summary>
        /// Copies master through InitializeSilent, so building the copy calls no Changed.
        /// </summary>
        public DataViewChannelConfig(IDataViewChannelConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_CHANNEL, Channel);
            XmlUtilities.AppendNode(rootNode, NODE_SHOWCHANNEL, ShowChannel);
        }

        public string Channel
        {
            get { return m_Channel; }
            set
            {
                // An equal value returns early, so Changed is called only on a real edit.
                if (m_Channel == value) return;
                string oldValue = m_Channel;
                m_Channel = value;
                Changed(NODE_CHANNEL, oldValue, value);
            }
        }

        public bool ShowChannel
        {
            get { return m_ShowChannel; }
            set
            {
                if (m_ShowChannel == value) return;
                bool oldValue = m_ShowChannel;
                m_ShowChannel = value;
                Changed(NODE_SHOWCHANNEL, oldValue, value);
            }
        }

        /// <summary>
        /// Copies both fields silently, then calls the parameterless Changed once instead of once
        /// per field.
        /// </summary>
        public void Initialize(IDataViewChannelConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IDataViewChannelConfig master)
        {
            m_Channel = master.Channel;
            m_ShowChannel = master.ShowChannel;
        }

        /// <summary>
        /// The out parameters write straight into the fields and bypass the setters, so loading
        /// calls no Changed. The node names match the ones SaveTo writes.
        /// </summary>
        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNEL, out m_Channel);
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOWCHANNEL, out m_ShowChannel);
        }
    }
}
