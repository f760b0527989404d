using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// This class implements the IWindowPlacementConfig interface.
    /// </summary>
    public class WindowPlacementConfig : ConfigurationBase, IWindowPlacementConfig
    {
        #region Constants

        /// <summary>
        /// The log source name follows the same pattern as the other configuration classes.
        /// </summary>
        private static readonly Source s_Log = new Source("Configuration.Manager.WindowPlacementConfig");
        private const String NODE_ROOT = "WindowPlacement";
        private const String NODE_ISVALID = "IsValid";
        private const String NODE_LENGTH = "Length";
        private const String NODE_FLAGS = "Flags";
        private const String NODE_SHOWCMD = "ShowCmd";
        private const String NODE_MINPOSX = "MinPosX";
        private const String NODE_MINPOSY = "MinPosY";
        private const String NODE_MAXPOSX = "MaxPosX";
        /// <summary>
        /// The node text is "MaxPoxY", not "MaxPosY"; existing saved files depend on that exact
        /// spelling, so changing it breaks reading them.
        /// </summary>
        private const String NODE_MAXPOXY = "MaxPoxY";
        private const String NODE_NORMALPOSLEFT = "NormalPosLeft";
        private const String NODE_NORMALPOSTOP = "NormalPosTop";
        private const String NODE_NORMALPOSRIGHT = "NormalPosRight";
        private const String NODE_NORMALPOSBOTTOM = "NormalPosBottom";

        #endregion // Constants
        #region Static Methods

        /// <summary>
        /// Creates a list of WindowPlacementConfig objects from the xml representation.
        /// </summary>
        /// <param name="parentNode">The xml node containing the configuration.</param>
        /// <param name="changedCallback">A callback function invoked when a value of the configuration changes.</param>
        /// <returns>A list of WindowPlacementConfig objects.</returns>
        public static List<IWindowPlacementConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IWindowPlacementConfig> resultList = new List<IWindowPlacementConfig>();

            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode childNode in nodeList)
            {
                WindowPlacementConfig config = new WindowPlacementConfig(changedCallback);
                config.LoadFromInternal(childNode);
                resultList.Add(config);
            }

            return resultList;
        }

        #endregion // Static Methods
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="changedCallback">A callback function invoked when a value of the configuration changes.</param>
        public WindowPlacementConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            //--- Default
            m_IsValid = false;
            // Int32.MinValue marks a field that was never set, and IsValid starts false, so a
            // default object is not taken as a real window position.
            m_Length = Int32.MinValue;
            m_Flags = Int32.MinValue;
            m_ShowCmd = Int32.MinValue;
            m_MinPosX = Int32.MinValue;
            m_MinPosY = Int32.MinValue;
            m_MaxPosX = Int32.MinValue;
            m_MaxPoxY = Int32.MinValue;
            m_NormalPosLeft = Int32.MinValue;
            m_NormalPosTop = Int32.MinValue;
            m_NormalPosRight = Int32.MinValue;
            m_NormalPosBottom = Int32.MinValue;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        /// <param name="changedCallback">A callback function invoked when a value of the configuration changes.</param>
        public WindowPlacementConfig(IWindowPlacementConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        #endregion // Constructors
        #region Methods

        /// <summary>
        /// Loads the xml representation into the object's members.
        /// <para>NOTE: The changedCallback is invoked by this method.</para>
        /// </summary>
        /// <param name="parentNode">The xml node containing the configuration.</param>
        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);
            Changed();
        }

        /// <summary>
        /// Loads the xml representation into the object's members.
        /// <para>NOTE: The changedCallback is *not* invoked by this method.</para>
        /// </summary>
        /// <param name="parentNode">The xml node containing the configuration.</param>
        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        /// <summary>
        /// Saves the current content of the object's members into its xml representation.
        /// </summary>
        /// <param name="parentNode">The xml node that should be the parent node of the object's xml representation.</param>
        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);
            // IsValid is written first, but all twelve values are always saved, including the
            // MinValue defaults when nothing has been set.
            XmlUtilities.AppendNode(rootNode, NODE_ISVALID, IsValid);
            XmlUtilities.AppendNode(rootNode, NODE_LENGTH, Length);
            XmlUtilities.AppendNode(rootNode, NODE_FLAGS, Flags);
            XmlUtilities.AppendNode(rootNode, NODE_SHOWCMD, ShowCmd);
            XmlUtilities.AppendNode(rootNode, NODE_MINPOSX, MinPosX);
            XmlUtilities.AppendNode(rootNode, NODE_MINPOSY, MinPosY);
            XmlUtilities.AppendNode(rootNode, NODE_MAXPOSX, MaxPosX);
            // This pairs with the "MaxPoxY" node name, and the save and load sides have to stay in
            // step.
            XmlUtilities.AppendNode(rootNode, NODE_MAXPOXY, MaxPoxY);
            XmlUtilities.AppendNode(rootNode, NODE_NORMALPOSLEFT, NormalPosLeft);
            XmlUtilities.AppendNode(rootNode, NODE_NORMALPOSTOP, NormalPosTop);
            XmlUtilities.AppendNode(rootNode, NODE_NORMALPOSRIGHT, NormalPosRight);
            XmlUtilities.AppendNode(rootNode, NODE_NORMALPOSBOTTOM, NormalPosBottom);
        }

        #endregion // Methods
        #region IWindowPlacementConfig Members

        /// <summary>
        /// IsValid.
        /// </summary>
        /// <value>The configuration's IsValid.</value>
        public bool IsValid
        {
            get
            {
                return m_IsValid;
            }
            set
            {
                // Only a real change raises the callback, and the key passed is the NODE_ISVALID
                // element name.
                if (m_IsValid == value)
                {
                    return;
                }

                Boolean oldValue = m_IsValid;
                m_IsValid = value;
                Changed(NODE_ISVALID, oldValue, value);
            }
        }

        /// <summary>
        /// Length.
        /// </summary>
        /// <value>The configuration's Length.</value>
        public Int32 Length
        {
            get
            {
                return m_Length;
            }
            set
            {
                // Int32 values are compared by value, so reassigning MinValue to a default object
                // reports nothing.
                if (m_Length == value)
                {
                    return;
                }

                Int32 oldValue = m_Length;
                m_Length = value;
                Changed(NODE_LENGTH, oldValue, value);
            }
        }

        /// <summary>
        /// Flags.
        /// </summary>
        /// <value>The configuration's Flags.</value>
        public Int32 Flags
        {
            get
            {
                return m_Flags;
            }
            set
            {
                if (m_Flags == value)
                {
                    return;
                }

                Int32 oldValue = m_Flags;
                m_Flags = value;
                Changed(NODE_FLAGS, oldValue, value);
            }
        }

        /// <summary>
        /// ShowCmd.
        /// </summary>
        /// <value>The configuration's ShowCmd.</value>
        public Int32 ShowCmd
        {
            get
            {
                return m_ShowCmd;
            }
            set
            {
                if (m_ShowCmd == value)
                {
                    return;
                }

                Int32 oldValue = m_ShowCmd;
                m_ShowCmd = value;
                Changed(NODE_SHOWCMD, oldValue, value);
            }
        }

        /// <summary>
        /// MinPosX.
        /// </summary>
        /// <value>The configuration's MinPosX.</value>
        public Int32 MinPosX
        {
            get
            {
                return m_MinPosX;
            }
            set
            {
                if (m_MinPosX == value)
                {
                    return;
                }

                Int32 oldValue = m_MinPosX;
                m_MinPosX = value;
                Changed(NODE_MINPOSX, oldValue, value);
            }
        }

        /// <summary>
        /// MinPosY.
        /// </summary>
        /// <value>The configuration's MinPosY.</value>
        public Int32 MinPosY
        {
            get
            {
                return m_MinPosY;
            }
            set
            {
                if (m_MinPosY == value)
                {
                    return;
                }

                Int32 oldValue = m_MinPosY;
                m_MinPosY = value;
                Changed(NODE_MINPOSY, oldValue, value);
            }
        }

        /// <summary>
        /// MaxPosX.
        /// </summary>
        /// <value>The configuration's MaxPosX.</value>
        public Int32 MaxPosX
        {
            get
            {
                return m_MaxPosX;
            }
            set
            {
                if (m_MaxPosX == value)
                {
                    return;
                }

                Int32 oldValue = m_MaxPosX;
                m_MaxPosX = value;
                Changed(NODE_MAXPOSX, oldValue, value);
            }
        }

        /// <summary>
        /// MaxPoxY.
        /// </summary>
        /// <value>The configuration's MaxPoxY.</value>
        public Int32 MaxPoxY
        {
            get
            {
                return m_MaxPoxY;
            }
            set
            {
                if (m_MaxPoxY == value)
                {
                    return;
                }

                Int32 oldValue = m_MaxPoxY;
                m_MaxPoxY = value;
                // The change key is "MaxPoxY", the same spelling as the saved node.
                Changed(NODE_MAXPOXY, oldValue, value);
            }
        }

        /// <summary>
        /// NormalPosLeft.
        /// </summary>
        /// <value>The configuration's NormalPosLeft.</value>
        public Int32 NormalPosLeft
        {
            get
            {
                return m_NormalPosLeft;
            }
            set
            {
                if (m_NormalPosLeft == value)
                {
                    return;
                }

                Int32 oldValue = m_NormalPosLeft;
                m_NormalPosLeft = value;
                Changed(NODE_NORMALPOSLEFT, oldValue, value);
            }
        }

        /// <summary>
        /// NormalPosTop.
        /// </summary>
        /// <value>The configuration's NormalPosTop.</value>
        public Int32 NormalPosTop
        {
            get
            {
                return m_NormalPosTop;
            }
            set
            {
                if (m_NormalPosTop == value)
                {
                    return;
                }

                Int32 oldValue = m_NormalPosTop;
                m_NormalPosTop = value;
                Changed(NODE_NORMALPOSTOP, oldValue, value);
            }
        }

        /// <summary>
        /// NormalPosRight.
        /// </summary>
        /// <value>The configuration's NormalPosRight.</value>
        public Int32 NormalPosRight
        {
            get
            {
                return m_NormalPosRight;
            }
            set
            {
                if (m_NormalPosRight == value)
                {
                    return;
                }

                Int32 oldValue = m_NormalPosRight;
                m_NormalPosRight = value;
                Changed(NODE_NORMALPOSRIGHT, oldValue, value);
            }
        }

        /// <summary>
        /// NormalPosBottom.
        /// </summary>
        /// <value>The configuration's NormalPosBottom.</value>
        public Int32 NormalPosBottom
        {
            get
            {
                return m_NormalPosBottom;
            }
            set
            {
                if (m_NormalPosBottom == value)
                {
                    return;
                }

                Int32 oldValue = m_NormalPosBottom;
                m_NormalPosBottom = value;
                Changed(NODE_NORMALPOSBOTTOM, oldValue, value);
            }
        }

        /// <summary>
        /// Initializes the object's members with the content of the master object.
        /// <para>NOTE: The changedCallback is invoked by this method.</para>
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        public void Initialize(IWindowPlacementConfig master)
        {
            InitializeSilent(master);
            // Listeners get one general change after all twelve fields are copied, so they never
            // see a half-copied placement.
            Changed();
        }

        /// <summary>
        /// Initializes the object's members with the content of the master object.
        /// <para>NOTE: The changedCallback is *not* invoked by this method.</para>
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        public void InitializeSilent(IWindowPlacementConfig master)
        {
            //--- Copy from master
            m_IsValid = master.IsValid;
            // Direct field assignment keeps the copy silent; a master still holding MinValue
            // defaults passes them on as they are.
            m_Length = master.Length;
            m_Flags = master.Flags;
            m_ShowCmd = master.ShowCmd;
            m_MinPosX = master.MinPosX;
            m_MinPosY = master.MinPosY;
            m_MaxPosX = master.MaxPosX;
            m_MaxPoxY = master.MaxPoxY;
            m_NormalPosLeft = master.NormalPosLeft;
            m_NormalPosTop = master.NormalPosTop;
            m_NormalPosRight = master.NormalPosRight;
            m_NormalPosBottom = master.NormalPosBottom;
        }

        #endregion // IWindowPlacementConfig Members
        #region Privates

        private void LoadFromInternal(XmlNode rootNode)
        {
            // All twelve values are read into the fields without change notices, and the order
            // here does not affect the result.
            XmlUtilities.ReadSubnode(rootNode, NODE_ISVALID, out m_IsValid);
            XmlUtilities.ReadSubnode(rootNode, NODE_LENGTH, out m_Length);
            XmlUtilities.ReadSubnode(rootNode, NODE_FLAGS, out m_Flags);
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOWCMD, out m_ShowCmd);
            XmlUtilities.ReadSubnode(rootNode, NODE_MINPOSX, out m_MinPosX);
            XmlUtilities.ReadSubnode(rootNode, NODE_MINPOSY, out m_MinPosY);
            XmlUtilities.ReadSubnode(rootNode, NODE_MAXPOSX, out m_MaxPosX);
            XmlUtilities.ReadSubnode(rootNode, NODE_MAXPOXY, out m_MaxPoxY);
            XmlUtilities.ReadSubnode(rootNode, NODE_NORMALPOSLEFT, out m_NormalPosLeft);
            XmlUtilities.ReadSubnode(rootNode, NODE_NORMALPOSTOP, out m_NormalPosTop);
            XmlUtilities.ReadSubnode(rootNode, NODE_NORMALPOSRIGHT, out m_NormalPosRight);
            XmlUtilities.ReadSubnode(rootNode, NODE_NORMALPOSBOTTOM, out m_NormalPosBottom);
        }

        #endregion // Privates
        #region Members

        private Boolean m_IsValid;
        private Int32 m_Length;
        private Int32 m_Flags;
        private Int32 m_ShowCmd;
        private Int32 m_MinPosX;
        private Int32 m_MinPosY;
        private Int32 m_MaxPosX;
        private Int32 m_MaxPoxY;
        private Int32 m_NormalPosLeft;
        private Int32 m_NormalPosTop;
        private Int32 m_NormalPosRight;
        private Int32 m_NormalPosBottom;

        #endregion // Members
    }
}
