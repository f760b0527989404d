/*
 * Holds the settings of one diagram Y axis: id, a title with a custom-title flag, an automatic
 * range flag with Min and Max limits, colour, orientation and position. It is stored as a "YAxis"
 * element. LoadListFrom reads every such element under a parent into a list, LoadFromSilent reads
 * a single one, and SaveTo writes the fields in the same order LoadFromInternal reads them. The
 * setters call the inherited Changed with the node name, old value and new value. Construction,
 * loading and InitializeSilent write the fields directly and send no notification.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Media;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One Y axis of a diagram. The colour is stored as A, R, G, B attributes.
    /// </summary>
    public class DiagramYAxisConfig : ConfigurationBase, IDiagramYAxisConfig
    {
        private const string NODE_ROOT = "YAxis";

        private const string NODE_ID = "Id";
        private const string NODE_TITLE = "Title";
        private const string NODE_CUSTOMTITLE = "CustomTitle";
        private const string NODE_AUTORANGE = "AutoRange";
        private const string NODE_MIN = "Min";
        private const string NODE_MAX = "Max";
        private const string NODE_COLOR = "Color";
        private const string NODE_ORIENTATION = "Orientation";
        private const string NODE_POSITION = "Position";

        private string m_Id;
        private string m_Title;
        private bool m_CustomTitle;
        private bool m_AutoRange;
        private double m_Min;
        private double m_Max;
        private Color m_Color;
        private EAxisOrientation m_Orientation;
        private int m_Position;

        /// <summary>
        /// Each "YAxis" child becomes its own instance sharing changedCallback. The list is new on
        /// every call.
        /// </summary>
        public static List<IDiagramYAxisConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IDiagramYAxisConfig> list = new List<IDiagramYAxisConfig>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                DiagramYAxisConfig config = new DiagramYAxisConfig(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        /// <summary>
        /// Min and Max start as NaN, and the orientation starts as default(EAxisOrientation), the
        /// enum value 0.
        /// </summary>
        public DiagramYAxisConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Id = string.Empty;
            m_Title = string.Empty;
            m_CustomTitle = false;
            m_AutoRange = false;
            m_Min = double.NaN;
            m_Max = double.NaN;
            m_Color = Colors.Black;
            m_Orientation = default(EAxisOrientation);
            m_Position = 0;
        }

        /// <summary>
        /// Copies all nine fields from master through InitializeSilent, so creating the copy calls
        /// no Changed.
        /// </summary>
        public DiagramYAxisConfig(IDiagramYAxisConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        /// <summary>
        /// Loads from the "YAxis" child of parentNode, while LoadListFrom reads all of them. No
        /// Changed is called.
        /// </summary>
        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_ID, Id);
            XmlUtilities.AppendNode(rootNode, NODE_TITLE, Title);
            XmlUtilities.AppendNode(rootNode, NODE_CUSTOMTITLE, CustomTitle);
            XmlUtilities.AppendNode(rootNode, NODE_AUTORANGE, AutoRange);
            XmlUtilities.AppendNode(rootNode, NODE_MIN, Min);
            XmlUtilities.AppendNode(rootNode, NODE_MAX, Max);
            XmlUtilities.AppendNode(rootNode, NODE_COLOR, Color);
            // The orientation is written as its enum member name, which LoadFromInternal turns
            // back into a value with Enum.Parse.
            XmlUtilities.AppendNode(rootNode, NODE_ORIENTATION, Orientation.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_POSITION, Position);
        }

        public string Id
        {
            get { return m_Id; }
            set
            {
                if (m_Id == value) return;
                string oldValue = m_Id;
                m_Id = value;
                Changed(NODE_ID, oldValue, value);
            }
        }

        public string Title
        {
            get { return m_Title; }
            set
            {
                if (m_Title == value) return;
                string oldValue = m_Title;
                m_Title = value;
                Changed(NODE_TITLE, oldValue, value);
            }
        }

        public bool CustomTitle
        {
            get { return m_CustomTitle; }
            set
            {
                if (m_CustomTitle == value) return;
                bool oldValue = m_CustomTitle;
                m_CustomTitle = value;
                Changed(NODE_CUSTOMTITLE, oldValue, value);
            }
        }

        public bool AutoRange
        {
            get { return m_AutoRange; }
            set
            {
                if (m_AutoRange == value) return;
                bool oldValue = m_AutoRange;
                m_AutoRange = value;
                Changed(NODE_AUTORANGE, oldValue, value);
            }
        }

        public double Min
        {
            get { return m_Min; }
            set
            {
                // NaN never equals NaN, so assigning NaN while Min is already NaN passes this
                // check and still calls Changed. Max behaves the same way. Nothing here checks
                // that Min is below Max.
                if (m_Min == value) return;
                double oldValue = m_Min;
                m_Min = value;
                Changed(NODE_MIN, oldValue, value);
            }
        }

        public double Max
        {
            get { return m_Max; }
            set
            {
                if (m_Max == value) return;
                double oldValue = m_Max;
                m_Max = value;
                Changed(NODE_MAX, oldValue, value);
            }
        }

        public Color Color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value) return;
                Color oldValue = m_Color;
                m_Color = value;
                Changed(NODE_COLOR, oldValue, value);
            }
        }

        public EAxisOrientation Orientation
        {
            get { return m_Orientation; }
            set
            {
                if (m_Orientation == value) return;
                EAxisOrientation oldValue = m_Orientation;
                m_Orientation = value;
                Changed(NODE_ORIENTATION, oldValue, value);
            }
        }

        public int Position
        {
            get { return m_Position; }
            set
            {
                if (m_Position == value) return;
                int oldValue = m_Position;
                m_Position = value;
                Changed(NODE_POSITION, oldValue, value);
            }
        }

        /// <summary>
        /// After the silent copy of all nine fields, Changed is called once without arguments.
        /// </summary>
        public void Initialize(IDiagramYAxisConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IDiagramYAxisConfig master)
        {
            m_Id = master.Id;
            m_Title = master.Title;
            m_CustomTitle = master.CustomTitle;
            m_AutoRange = master.AutoRange;
            m_Min = master.Min;
            m_Max = master.Max;
            m_Color = master.Color;
            m_Orientation = master.Orientation;
            m_Position = master.Position;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_ID, out m_Id);
            XmlUtilities.ReadSubnode(rootNode, NODE_TITLE, out m_Title);
            XmlUtilities.ReadSubnode(rootNode, NODE_CUSTOMTITLE, out m_CustomTitle);
            XmlUtilities.ReadSubnode(rootNode, NODE_AUTORANGE, out m_AutoRange);
            XmlUtilities.ReadSubnode(rootNode, NODE_MIN, out m_Min);
            XmlUtilities.ReadSubnode(rootNode, NODE_MAX, out m_Max);
            XmlUtilities.ReadSubnode(rootNode, NODE_COLOR, out m_Color);
            string strOrientation;
            XmlUtilities.ReadSubnode(rootNode, NODE_ORIENTATION, out strOrientation);
            // This Enum.Parse overload is case-sensitive and throws ArgumentException for text
            // that is neither a member name nor a number. A wrongly cased orientation therefore
            // stops the load here, after the fields above have already been overwritten.
            m_Orientation = (EAxisOrientation)Enum.Parse(typeof(EAxisOrientation), strOrientation);
            // Position is read last, so it keeps its previous value if the parse above throws.
            XmlUtilities.ReadSubnode(rootNode, NODE_POSITION, out m_Position);
        }
    }
}
