/*
 * Describes one coloured range of a quality bar or chart by its type and its lower and upper
 * limits. A new range starts with the default type and both limits set to NaN. The setters report
 * real changes through Changed with the node name and the old and new values, while loading and
 * silent copying write the fields without calling Changed. The type is saved as its enum name and
 * parsed back from that text on load.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One coloured range (green, yellow or red) of a quality bar or chart.
    /// </summary>
    public class QualityRange : ConfigurationBase, IQualityRange
    {
        private const string NODE_ROOT = "QualityRange";

        private const string NODE_TYPE = "Type";
        private const string NODE_LOWERLIMIT = "LowerLimit";
        private const string NODE_UPPERLIMIT = "UpperLimit";

        private EQualityRangeType m_Type;
        private double m_LowerLimit;
        private double m_UpperLimit;

        /// <summary>
        /// Builds one QualityRange per node that XmlUtilities.GetSubnodes yields for the
        /// QualityRange name, in the order they are yielded.
        /// </summary>
        public static List<IQualityRange> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IQualityRange> list = new List<IQualityRange>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                QualityRange config = new QualityRange(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public QualityRange(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // default(EQualityRangeType) is the enum value 0, whether or not a member has that
            // value.
            m_Type = default(EQualityRangeType);
            m_LowerLimit = double.NaN;
            m_UpperLimit = double.NaN;
        }

        public QualityRange(IQualityRange master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // The enum's name is written rather than its number, so LoadFromInternal can read it
            // back with Enum.Parse.
            XmlUtilities.AppendNode(rootNode, NODE_TYPE, Type.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_LOWERLIMIT, LowerLimit);
            XmlUtilities.AppendNode(rootNode, NODE_UPPERLIMIT, UpperLimit);
        }

        public EQualityRangeType Type
        {
            get { return m_Type; }
            set
            {
                if (m_Type == value) return;
                EQualityRangeType oldValue = m_Type;
                m_Type = value;
                Changed(NODE_TYPE, oldValue, value);
            }
        }

        public double LowerLimit
        {
            get { return m_LowerLimit; }
            set
            {
                // NaN never equals anything, not even itself, so assigning NaN while the limit is
                // already NaN passes this check and still calls Changed; the same holds for
                // UpperLimit.
                if (m_LowerLimit == value) return;
                double oldValue = m_LowerLimit;
                m_LowerLimit = value;
                Changed(NODE_LOWERLIMIT, oldValue, value);
            }
        }

        public double UpperLimit
        {
            get { return m_UpperLimit; }
            set
            {
                if (m_UpperLimit == value) return;
                double oldValue = m_UpperLimit;
                m_UpperLimit = value;
                Changed(NODE_UPPERLIMIT, oldValue, value);
            }
        }

        public void Initialize(IQualityRange master)
        {
            InitializeSilent(master);
            // Changed is called once, after all three fields have been copied.
            Changed();
        }

        public void InitializeSilent(IQualityRange master)
        {
            m_Type = master.Type;
            m_LowerLimit = master.LowerLimit;
            m_UpperLimit = master.UpperLimit;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            string strType;
            XmlUtilities.ReadSubnode(rootNode, NODE_TYPE, out strType);
            // Enum.Parse matches member names case-sensitively and also accepts a numeric string;
            // text that is neither throws, and that ends the load.
            m_Type = (EQualityRangeType)Enum.Parse(typeof(EQualityRangeType), strType);
            XmlUtilities.ReadSubnode(rootNode, NODE_LOWERLIMIT, out m_LowerLimit);
            XmlUtilities.ReadSubnode(rootNode, NODE_UPPERLIMIT, out m_UpperLimit);
        }
    }
}
