/*
 * Holds the limits of one logger column and channel: an id, the column id, the channel name, an
 * absolute-value flag and two child objects for bar and chart quality. The property setters call
 * Changed with the XML node name and the old and new values, and only when the value really
 * changes. Loading, saving and copying handle the four plain fields first and then pass the same
 * XML element or master on to the bar and chart children. The two children are created once in the
 * constructor and later updated in place; they are never replaced, since their setters are
 * private.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Quality limits of one logger column and channel, for the bar and for the chart.
    /// </summary>
    public class Quality : ConfigurationBase, IQuality
    {
        private const string NODE_ROOT = "Quality";

        private const string NODE_ID = "Id";
        private const string NODE_PROPERTYLOGGERCOLID = "PropertyLoggerColId";
        private const string NODE_CHANNEL = "Channel";
        private const string NODE_ISABSOLUTEVALUEBAR = "IsAbsoluteValueBar";

        private int m_Id;
        private uint m_PropertyLoggerColId;
        private string m_Channel;
        private bool m_IsAbsoluteValueBar;

        /// <summary>
        /// Builds one Quality per node that XmlUtilities.GetSubnodes yields for the Quality name,
        /// each with the given callback; the values are read through LoadFromInternal, so no
        /// Changed call is made.
        /// </summary>
        public static List<IQuality> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IQuality> list = new List<IQuality>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                Quality config = new Quality(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public Quality(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Id = 0;
            m_PropertyLoggerColId = 0;
            m_Channel = string.Empty;
            m_IsAbsoluteValueBar = false;
            // The children get the same callback, so their changes are reported through it as
            // well.
            BarQuality = new BarQuality(changedCallback);
            ChartQuality = new ChartQuality(changedCallback);
        }

        public Quality(IQuality master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // Runs after the chained constructor, so the bar and chart children exist before
            // InitializeSilent copies into them.
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_ID, Id);
            XmlUtilities.AppendNode(rootNode, NODE_PROPERTYLOGGERCOLID, PropertyLoggerColId);
            XmlUtilities.AppendNode(rootNode, NODE_CHANNEL, Channel);
            XmlUtilities.AppendNode(rootNode, NODE_ISABSOLUTEVALUEBAR, IsAbsoluteValueBar);
            ((BarQuality)BarQuality).SaveTo(rootNode);
            ((ChartQuality)ChartQuality).SaveTo(rootNode);
        }

        public int Id
        {
            get { return m_Id; }
            set
            {
                // Example: with Id 5, setting 5 returns here without calling Changed; setting 7
                // calls Changed with the node name Id, 5 and 7.
                if (m_Id == value) return;
                int oldValue = m_Id;
                m_Id = value;
                Changed(NODE_ID, oldValue, value);
            }
        }

        public uint PropertyLoggerColId
        {
            get { return m_PropertyLoggerColId; }
            set
            {
                if (m_PropertyLoggerColId == value) return;
                uint oldValue = m_PropertyLoggerColId;
                m_PropertyLoggerColId = value;
                Changed(NODE_PROPERTYLOGGERCOLID, oldValue, value);
            }
        }

        public string Channel
        {
            get { return m_Channel; }
            set
            {
                // String == compares by value, so assigning an equal string built elsewhere does
                // not call Changed.
                if (m_Channel == value) return;
                string oldValue = m_Channel;
                m_Channel = value;
                Changed(NODE_CHANNEL, oldValue, value);
            }
        }

        public bool IsAbsoluteValueBar
        {
            get { return m_IsAbsoluteValueBar; }
            set
            {
                if (m_IsAbsoluteValueBar == value) return;
                bool oldValue = m_IsAbsoluteValueBar;
                m_IsAbsoluteValueBar = value;
                Changed(NODE_ISABSOLUTEVALUEBAR, oldValue, value);
            }
        }

        public IBarQuality BarQuality { get; private set; }

        public IChartQuality ChartQuality { get; private set; }

        public void Initialize(IQuality master)
        {
            InitializeSilent(master);
            // Changed is called once, after the whole copy.
            Changed();
        }

        public void InitializeSilent(IQuality master)
        {
            // Fields are written directly rather than through the setters, so copying makes no
            // per-field Changed calls.
            m_Id = master.Id;
            m_PropertyLoggerColId = master.PropertyLoggerColId;
            m_Channel = master.Channel;
            m_IsAbsoluteValueBar = master.IsAbsoluteValueBar;
            ((BarQuality)BarQuality).InitializeSilent(master.BarQuality);
            ((ChartQuality)ChartQuality).InitializeSilent(master.ChartQuality);
        }

        /// <summary>
        /// The bar and chart children read their own subnodes from this same element, which matches
        /// SaveTo appending them to it.
        /// </summary>
        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_ID, out m_Id);
            XmlUtilities.ReadSubnode(rootNode, NODE_PROPERTYLOGGERCOLID, out m_PropertyLoggerColId);
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNEL, out m_Channel);
            XmlUtilities.ReadSubnode(rootNode, NODE_ISABSOLUTEVALUEBAR, out m_IsAbsoluteValueBar);
            ((BarQuality)BarQuality).LoadFromSilent(rootNode);
            ((ChartQuality)ChartQuality).LoadFromSilent(rootNode);
        }
    }
}
