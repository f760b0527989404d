/*
 * Holds one channel-to-unit setting and moves it to and from a ChannelUnit XML element. The
 * setting is made of a global physical property number, a channel name, a use-as-selected flag and
 * a selected unit id. Values arrive by three paths: LoadListFrom reads every ChannelUnit subnode,
 * LoadFrom/LoadFromSilent read the required single one, and Initialize/InitializeSilent copy
 * another IChannelUnitConfig. All three paths write the fields directly, so no per-property change
 * events are raised; the non-silent variants follow with one parameterless Changed call. The
 * property setters instead report each edit with its node name, old value and new value, and
 * SaveTo writes the four values back as child nodes under the same names.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    // <summary>
    // Implements IChannelUnitConfig for XML based object storage
    // </summary>
    public class ChannelUnitConfig : ConfigurationBase, IChannelUnitConfig
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.ChannelUnitConfig");

        /// <summary>
        /// Element name shared by SaveTo, LoadFromSilent and LoadListFrom, so changing it changes
        /// both reading and writing.
        /// </summary>
        private const string NODE_ROOT = "ChannelUnit";

        /// <summary>
        /// These child node names also serve as the property names the setters pass to Changed.
        /// </summary>
        private const string NODE_GLOBALPHYSICALPROPERTY = "GlobalPhysicalProperty";
        private const string NODE_CHANNEL = "Channel";
        private const string NODE_USEUNITASSELECTEDINXML = "UseUnitAsSelectedInXML";
        private const string NODE_SELECTEDUNITID = "SelectedUnitId";

        private UInt32 m_GlobalPhysicalProperty;
        private String m_Channel;
        private Boolean m_UseUnitAsSelectedInXML;
        private Int32 m_SelectedUnitId;

        /// <summary>
        /// Builds one config per ChannelUnit subnode that GetSubnodes returns, so a parent without
        /// any yields an empty list. Each entry is filled through LoadFromInternal, so no Changed
        /// call happens here.
        /// </summary>
        public static List<IChannelUnitConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IChannelUnitConfig> configList = new List<IChannelUnitConfig>();

            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode node in nodeList)
            {
                ChannelUnitConfig config = new ChannelUnitConfig(changedCallback);
                config.LoadFromInternal(node);
                configList.Add(config);
            }

            return configList;
        }

        public ChannelUnitConfig(Action<ChangedArgs> changedCallback)

            : base(changedCallback)
        {
            m_GlobalPhysicalProperty = 0;
            m_Channel = String.Empty;
            m_UseUnitAsSelectedInXML = false;
            // SelectedUnitId starts at Int32.MinValue rather than 0 until a load, copy or setter
            // replaces it.
            m_SelectedUnitId = Int32.MinValue;
        }

        /// <summary>
        /// Copy constructor: it takes the master's values through InitializeSilent, so creating the
        /// copy raises no change notification.
        /// </summary>
        public ChannelUnitConfig(IChannelUnitConfig master, Action<ChangedArgs> changedCallback)

            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Loads silently first, then issues a single Changed call for the whole object instead of
        /// one per field.
        /// </summary>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);

            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // Uses GetRequiredSubnode, unlike LoadListFrom, because a ChannelUnit element is
            // expected under parentNode here.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // Child order mirrors LoadFromInternal's read order, and the node names must match for
            // the values to load back.
            XmlUtilities.AppendNode(rootNode, NODE_GLOBALPHYSICALPROPERTY, GlobalPhysicalProperty);
            XmlUtilities.AppendNode(rootNode, NODE_CHANNEL, Channel);
            XmlUtilities.AppendNode(rootNode, NODE_USEUNITASSELECTEDINXML, UseUnitAsSelectedInXML);
            XmlUtilities.AppendNode(rootNode, NODE_SELECTEDUNITID, SelectedUnitId);
        }



        public UInt32 GlobalPhysicalProperty
        {
            get
            {
                return m_GlobalPhysicalProperty;
            }
            set
            {
                // An equal value returns early, so assigning the current value raises no Changed
                // event.
                if (m_GlobalPhysicalProperty == value)
                {
                    return;
                }

                UInt32 oldValue = m_GlobalPhysicalProperty;
                m_GlobalPhysicalProperty = value;

                Changed(NODE_GLOBALPHYSICALPROPERTY, oldValue, value);
            }
        }

        public String Channel
        {
            get
            {
                return m_Channel;
            }
            set
            {
                // String == compares content, so assigning an equal string held in a different
                // instance is still a no-op.
                if (m_Channel == value)
                {
                    return;
                }

                String oldValue = m_Channel;
                m_Channel = value;

                Changed(NODE_CHANNEL, oldValue, value);
            }
        }

        public Boolean UseUnitAsSelectedInXML
        {
            get
            {
                return m_UseUnitAsSelectedInXML;
            }
            set
            {
                if (m_UseUnitAsSelectedInXML == value)
                {
                    return;
                }

                Boolean oldValue = m_UseUnitAsSelectedInXML;
                m_UseUnitAsSelectedInXML = value;

                Changed(NODE_USEUNITASSELECTEDINXML, oldValue, value);
            }
        }

        public Int32 SelectedUnitId
        {
            get
            {
                return m_SelectedUnitId;
            }
            set
            {
                if (m_SelectedUnitId == value)
                {
                    return;
                }

                Int32 oldValue = m_SelectedUnitId;
                m_SelectedUnitId = value;

                Changed(NODE_SELECTEDUNITID, oldValue, value);
            }
        }

        public void Initialize(IChannelUnitConfig master)
        {
            InitializeSilent(master);

            Changed();
        }

        /// <summary>
        /// Copies field by field without going through the setters, so no per-property Changed
        /// calls happen; callers that want a notification use Initialize.
        /// </summary>
        public void InitializeSilent(IChannelUnitConfig master)
        {
            m_GlobalPhysicalProperty = master.GlobalPhysicalProperty;
            m_Channel = master.Channel;
            m_UseUnitAsSelectedInXML = master.UseUnitAsSelectedInXML;
            m_SelectedUnitId = master.SelectedUnitId;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Reads straight into the fields through out parameters, bypassing the setters and
            // their change events; the caller decides whether Changed follows.
            XmlUtilities.ReadSubnode(rootNode, NODE_GLOBALPHYSICALPROPERTY, out m_GlobalPhysicalProperty);
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNEL, out m_Channel);
            XmlUtilities.ReadSubnode(rootNode, NODE_USEUNITASSELECTEDINXML, out m_UseUnitAsSelectedInXML);
            XmlUtilities.ReadSubnode(rootNode, NODE_SELECTEDUNITID, out m_SelectedUnitId);
        }
    }
}
