using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// This class implements the IDeactivatedLogicGraphConfig interface.
    /// </summary>
    public class DeactivatedLogicGraphConfig : ConfigurationBase, IDeactivatedLogicGraphConfig
    {
        #region Constants

        /// <summary>
        /// Each setter reports its change under the node name, so the two node constants below
        /// double as the change keys.
        /// </summary>
        private static readonly Source s_Log = new Source("Configuration.Manager.DeactivatedLogicGraphConfig");
        private const String NODE_ROOT = "DeactivatedLogicGraph";
        private const String NODE_PROPERTYLOGGERCOLID = "PropertyLoggerColId";
        private const String NODE_CHANNEL = "Channel";

        #endregion // Constants
        #region Static Methods

        /// <summary>
        /// Creates a list of DeactivatedLogicGraphConfig objects from the xml representation.
        /// </summary>
        /// <param name="parentNode">The xml node containing the configuration.</param>
        /// <param name="changedCallback">A callback function invoked when a value of the configuration changes.</param>
        /// <returns>A list of DeactivatedLogicGraphConfig objects.</returns>
        public static List<IDeactivatedLogicGraphConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // Every DeactivatedLogicGraph element in the parent becomes one entry, with no check
            // for duplicates; two entries for the same channel are both kept.
            List<IDeactivatedLogicGraphConfig> resultList = new List<IDeactivatedLogicGraphConfig>();

            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode childNode in nodeList)
            {
                DeactivatedLogicGraphConfig config = new DeactivatedLogicGraphConfig(changedCallback);
                // Loading is silent here too, so a caller building the list does not get a change
                // notice for each entry.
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
        public DeactivatedLogicGraphConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            //--- Default
            m_PropertyLoggerColId = 0;
            // Defaults are column id 0 and an empty channel name, so a new object is never null in
            // its channel.
            m_Channel = String.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        /// <param name="changedCallback">A callback function invoked when a value of the configuration changes.</param>
        public DeactivatedLogicGraphConfig(IDeactivatedLogicGraphConfig master, Action<ChangedArgs> changedCallback)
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
            // The single general notice comes after both fields are loaded.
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
            // The unsigned column id is written through the UInt32 overload, and LoadFromInternal
            // reads it back through the same type.
            XmlUtilities.AppendNode(rootNode, NODE_PROPERTYLOGGERCOLID, PropertyLoggerColId);
            XmlUtilities.AppendNode(rootNode, NODE_CHANNEL, Channel);
        }

        #endregion // Methods
        #region IDeactivatedLogicGraphConfig Members

        /// <summary>
        /// ID of the property logger column to be updated with the data points.
        /// </summary>
        /// <value>The configuration's PropertyLoggerColId.</value>
        public uint PropertyLoggerColId
        {
            get
            {
                return m_PropertyLoggerColId;
            }
            set
            {
                // A value equal to the current one does nothing, so only real changes reach
                // listeners.
                if (m_PropertyLoggerColId == value)
                {
                    return;
                }

                UInt32 oldValue = m_PropertyLoggerColId;
                m_PropertyLoggerColId = value;
                Changed(NODE_PROPERTYLOGGERCOLID, oldValue, value);
            }
        }

        /// <summary>
        /// Channel to be connected to the logic.
        /// </summary>
        /// <value>The configuration's Channel.</value>
        public string Channel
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

        /// <summary>
        /// Initializes the object's members with the content of the master object.
        /// <para>NOTE: The changedCallback is invoked by this method.</para>
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        public void Initialize(IDeactivatedLogicGraphConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Initializes the object's members with the content of the master object.
        /// <para>NOTE: The changedCallback is *not* invoked by this method.</para>
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        public void InitializeSilent(IDeactivatedLogicGraphConfig master)
        {
            //--- Copy from master
            m_PropertyLoggerColId = master.PropertyLoggerColId;
            // The channel string reference is copied directly and no change is reported.
            m_Channel = master.Channel;
        }

        #endregion // IDeactivatedLogicGraphConfig Members
        #region Privates

        private void LoadFromInternal(XmlNode rootNode)
        {
            // The stored text has to parse as an unsigned 32-bit value.
            XmlUtilities.ReadSubnode(rootNode, NODE_PROPERTYLOGGERCOLID, out m_PropertyLoggerColId);
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNEL, out m_Channel);
        }

        #endregion // Privates
        #region Members

        private UInt32 m_PropertyLoggerColId;
        private String m_Channel;

        #endregion // Members
    }
}
