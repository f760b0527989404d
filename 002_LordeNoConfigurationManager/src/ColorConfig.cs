/*
 * Describes how one channel is drawn and stores it as a Color XML element with one child node per
 * value. The values are a property logger column id, the channel name, a line stroke value and a
 * WPF line color. LoadListFrom and LoadFrom/LoadFromSilent fill the fields straight from XML, and
 * Initialize/InitializeSilent copy them from another IColorConfig. Property setters report each
 * real change to Changed with the node name, old value and new value. Only the non-silent load and
 * initialize calls add a parameterless Changed at the end, and ColorSchemeConfig builds and saves
 * lists of these objects.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Media;

using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    // <summary>
    // Implements IColorConfig for XML based object storage
    // </summary>
    public class ColorConfig : ConfigurationBase, IColorConfig
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.ColorConfig");

        /// <summary>
        /// LoadListFrom searches for this name, and ColorSchemeConfig reads its color entries
        /// through that method.
        /// </summary>
        private const string NODE_ROOT = "Color";

        private const string NODE_PROPERTYLOGGERCOLID = "PropertyLoggerColId";
        private const string NODE_CHANNEL = "Channel";
        private const string NODE_LINESTROKE = "LineStroke";
        private const string NODE_LINECOLOR = "LineColor";

        private UInt32 m_PropertyLoggerColId;
        private String m_Channel;
        private Int32 m_LineStroke;
        /// <summary>
        /// System.Windows.Media.Color is a value type, so assigning it in InitializeSilent or a
        /// setter stores an independent copy.
        /// </summary>
        private System.Windows.Media.Color m_LineColor;

        /// <summary>
        /// Returns one config per Color subnode that GetSubnodes returns, filled without Changed
        /// calls; if none are found the list is empty.
        /// </summary>
        public static List<IColorConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IColorConfig> configList = new List<IColorConfig>();

            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode node in nodeList)
            {
                ColorConfig config = new ColorConfig(changedCallback);
                config.LoadFromInternal(node);
                configList.Add(config);
            }

            return configList;
        }

        public ColorConfig(Action<ChangedArgs> changedCallback)

            : base(changedCallback)
        {
            m_PropertyLoggerColId = 0;
            m_Channel = String.Empty;
            // Stroke starts at Int32.MinValue and the color at opaque black until a load, copy or
            // setter replaces them.
            m_LineStroke = Int32.MinValue;
            m_LineColor = System.Windows.Media.Colors.Black;
        }

        /// <summary>
        /// Copy constructor using InitializeSilent, so the new object starts with the master's
        /// values and raises nothing.
        /// </summary>
        public ColorConfig(IColorConfig master, Action<ChangedArgs> changedCallback)

            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Loads silently, then raises one Changed call for the whole object rather than one per
        /// field.
        /// </summary>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);

            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

            LoadFromInternal(rootNode);
        }

        /// <summary>
        /// Writes the four child nodes in the order LoadFromInternal reads them; how LineColor is
        /// turned into text is left to XmlUtilities.AppendNode.
        /// </summary>
        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_PROPERTYLOGGERCOLID, PropertyLoggerColId);
            XmlUtilities.AppendNode(rootNode, NODE_CHANNEL, Channel);
            XmlUtilities.AppendNode(rootNode, NODE_LINESTROKE, LineStroke);
            XmlUtilities.AppendNode(rootNode, NODE_LINECOLOR, LineColor);
        }



        public UInt32 PropertyLoggerColId
        {
            get
            {
                return m_PropertyLoggerColId;
            }
            set
            {
                // An equal value returns early, so listeners only see real changes.
                if (m_PropertyLoggerColId == value)
                {
                    return;
                }

                UInt32 oldValue = m_PropertyLoggerColId;
                m_PropertyLoggerColId = value;

                Changed(NODE_PROPERTYLOGGERCOLID, oldValue, value);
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
                if (m_Channel == value)
                {
                    return;
                }

                String oldValue = m_Channel;
                m_Channel = value;

                Changed(NODE_CHANNEL, oldValue, value);
            }
        }

        public Int32 LineStroke
        {
            get
            {
                return m_LineStroke;
            }
            set
            {
                if (m_LineStroke == value)
                {
                    return;
                }

                Int32 oldValue = m_LineStroke;
                m_LineStroke = value;

                Changed(NODE_LINESTROKE, oldValue, value);
            }
        }

        public System.Windows.Media.Color LineColor
        {
            get
            {
                return m_LineColor;
            }
            set
            {
                // Color == compares the color values rather than references, so setting the same
                // color again raises nothing.
                if (m_LineColor == value)
                {
                    return;
                }

                System.Windows.Media.Color oldValue = m_LineColor;
                m_LineColor = value;

                Changed(NODE_LINECOLOR, oldValue, value);
            }
        }

        public void Initialize(IColorConfig master)
        {
            InitializeSilent(master);

            Changed();
        }

        /// <summary>
        /// Copies the fields directly and skips the setters; Initialize adds one Changed call
        /// afterwards.
        /// </summary>
        public void InitializeSilent(IColorConfig master)
        {
            m_PropertyLoggerColId = master.PropertyLoggerColId;
            m_Channel = master.Channel;
            m_LineStroke = master.LineStroke;
            m_LineColor = master.LineColor;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // The out parameters write straight into the fields, so a load raises no per-property
            // change events.
            XmlUtilities.ReadSubnode(rootNode, NODE_PROPERTYLOGGERCOLID, out m_PropertyLoggerColId);
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNEL, out m_Channel);
            XmlUtilities.ReadSubnode(rootNode, NODE_LINESTROKE, out m_LineStroke);
            XmlUtilities.ReadSubnode(rootNode, NODE_LINECOLOR, out m_LineColor);
        }
    }
}
