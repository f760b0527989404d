using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// This class implements the IUpdateConfig interface.
    /// </summary>
    public class UpdateConfig : ConfigurationBase, IUpdateConfig
    {
        #region Constants

        private static readonly Source s_Log = new Source("Configuration.Manager.UpdateConfig");
        private const String NODE_ROOT = "Update";
        private const String NODE_FIRSTNAME = "FirstName";
        private const String NODE_LASTNAME = "LastName";
        private const String NODE_EMAIL = "EMail";
        private const String NODE_COMPANY = "Company";
        private const String NODE_PASSWORD = "Password";
        private const String NODE_CHECKFORUPDATE = "CheckForUpdate";
        private const String NODE_CHECKFORINTERNALRELEASES = "CheckForInternalReleases";
        private const String NODE_DOWNLOADDIRECTORYTOREMOVE = "DownloadDirectoryToRemove";

        #endregion // Constants
        #region Static Methods

        /// <summary>
        /// Creates a list of UpdateConfig objects from the xml representation.
        /// </summary>
        /// <param name="parentNode">The xml node containing the configuration.</param>
        /// <param name="changedCallback">A callback function invoked when a value of the configuration changes.</param>
        /// <returns>A list of UpdateConfig objects.</returns>
        public static List<IUpdateConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            // Each matching node gets its own object, and all of them share the one callback, so a
            // change in any list entry reports through the same handler.
            List<IUpdateConfig> resultList = new List<IUpdateConfig>();

            // An absent node gives an empty list here, whereas LoadFromSilent requires the node to
            // be present.
            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
            foreach (XmlNode childNode in nodeList)
            {
                UpdateConfig config = new UpdateConfig(changedCallback);
                // LoadFromInternal is called directly instead of LoadFrom, so building the list
                // never invokes the callback.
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
        public UpdateConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            //--- Default
            m_FirstName = String.Empty;
            // Every string starts empty rather than null, so the setters' equality checks and
            // SaveTo see a defined value before any load.
            m_LastName = String.Empty;
            m_EMail = String.Empty;
            m_Company = String.Empty;
            m_Password = String.Empty;
            // Update checks stay off until a loaded or copied value turns them on.
            m_CheckForUpdate = false;
            m_CheckForInternalReleases = false;
            m_DownloadDirectoryToRemove = String.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        /// <param name="changedCallback">A callback function invoked when a value of the configuration changes.</param>
        public UpdateConfig(IUpdateConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // The copy is silent, so a freshly built copy reports nothing to its callback.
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
            // Fields are overwritten directly during the load, so no per-field change is reported;
            // the single argument-less Changed call afterwards stands for the whole reload.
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
            // Unlike LoadListFrom, this path needs exactly one matching subnode beneath the
            // parent.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        /// <summary>
        /// Saves the current content of the object's members into its xml representation.
        /// </summary>
        /// <param name="parentNode">The xml node that should be the parent node of the object's xml representation.</param>
        public void SaveTo(XmlNode parentNode)
        {
            // Child element names must match the ones LoadFromInternal reads, or a saved file will
            // not load back into the same fields.
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);
            XmlUtilities.AppendNode(rootNode, NODE_FIRSTNAME, FirstName);
            XmlUtilities.AppendNode(rootNode, NODE_LASTNAME, LastName);
            XmlUtilities.AppendNode(rootNode, NODE_EMAIL, EMail);
            XmlUtilities.AppendNode(rootNode, NODE_COMPANY, Company);
            // The password is written as it is held, with the other fields, under the same root
            // element.
            XmlUtilities.AppendNode(rootNode, NODE_PASSWORD, Password);
            XmlUtilities.AppendNode(rootNode, NODE_CHECKFORUPDATE, CheckForUpdate);
            XmlUtilities.AppendNode(rootNode, NODE_CHECKFORINTERNALRELEASES, CheckForInternalReleases);
            XmlUtilities.AppendNode(rootNode, NODE_DOWNLOADDIRECTORYTOREMOVE, DownloadDirectoryToRemove);
        }

        #endregion // Methods
        #region IUpdateConfig Members

        /// <summary>
        /// FirstName of the owner.
        /// </summary>
        /// <value>The configuration's FirstName.</value>
        public string FirstName
        {
            get
            {
                return m_FirstName;
            }
            set
            {
                // Assigning the current value returns early, so the callback fires only on a real
                // change; string equality here compares contents, not references.
                if (m_FirstName == value)
                {
                    return;
                }

                String oldValue = m_FirstName;
                m_FirstName = value;
                // The callback receives the XML node name as the key along with the old and new
                // values, so renaming a node constant also changes what listeners see.
                Changed(NODE_FIRSTNAME, oldValue, value);
            }
        }

        /// <summary>
        /// LastName of the owner.
        /// </summary>
        /// <value>The configuration's LastName.</value>
        public string LastName
        {
            get
            {
                return m_LastName;
            }
            set
            {
                if (m_LastName == value)
                {
                    return;
                }

                String oldValue = m_LastName;
                m_LastName = value;
                Changed(NODE_LASTNAME, oldValue, value);
            }
        }

        /// <summary>
        /// EMail address of the owner.
        /// </summary>
        /// <value>The configuration's EMail.</value>
        public string EMail
        {
            get
            {
                return m_EMail;
            }
            set
            {
                if (m_EMail == value)
                {
                    return;
                }

                String oldValue = m_EMail;
                m_EMail = value;
                Changed(NODE_EMAIL, oldValue, value);
            }
        }

        /// <summary>
        /// Company of the owner.
        /// </summary>
        /// <value>The configuration's Company.</value>
        public string Company
        {
            get
            {
                return m_Company;
            }
            set
            {
                if (m_Company == value)
                {
                    return;
                }

                String oldValue = m_Company;
                m_Company = value;
                Changed(NODE_COMPANY, oldValue, value);
            }
        }

        /// <summary>
        /// The user's password.
        /// </summary>
        /// <value>The configuration's Password.</value>
        public string Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                if (m_Password == value)
                {
                    return;
                }

                String oldValue = m_Password;
                m_Password = value;
                Changed(NODE_PASSWORD, oldValue, value);
            }
        }

        /// <summary>
        /// Defines if the software checks for available updates.
        /// </summary>
        /// <value>The configuration's CheckForUpdate.</value>
        public bool CheckForUpdate
        {
            get
            {
                return m_CheckForUpdate;
            }
            set
            {
                // Setting the same value again is ignored, so toggling to the current state raises
                // no change.
                if (m_CheckForUpdate == value)
                {
                    return;
                }

                Boolean oldValue = m_CheckForUpdate;
                m_CheckForUpdate = value;
                Changed(NODE_CHECKFORUPDATE, oldValue, value);
            }
        }

        /// <summary>
        /// Defines if the software checks for available internal releases.
        /// </summary>
        /// <value>The configuration's CheckForInternalReleases.</value>
        public bool CheckForInternalReleases
        {
            get
            {
                return m_CheckForInternalReleases;
            }
            set
            {
                if (m_CheckForInternalReleases == value)
                {
                    return;
                }

                Boolean oldValue = m_CheckForInternalReleases;
                m_CheckForInternalReleases = value;
                Changed(NODE_CHECKFORINTERNALRELEASES, oldValue, value);
            }
        }

        /// <summary>
        /// The Download directory to clean up.
        /// </summary>
        /// <value>The configuration's DownloadDirectoryToRemove.</value>
        public string DownloadDirectoryToRemove
        {
            get
            {
                return m_DownloadDirectoryToRemove;
            }
            set
            {
                if (m_DownloadDirectoryToRemove == value)
                {
                    return;
                }

                String oldValue = m_DownloadDirectoryToRemove;
                m_DownloadDirectoryToRemove = value;
                Changed(NODE_DOWNLOADDIRECTORYTOREMOVE, oldValue, value);
            }
        }

        /// <summary>
        /// Initializes the object's members with the content of the master object.
        /// <para>NOTE: The changedCallback is invoked by this method.</para>
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        public void Initialize(IUpdateConfig master)
        {
            InitializeSilent(master);
            // One general change notice follows the silent copy, rather than one per field.
            Changed();
        }

        /// <summary>
        /// Initializes the object's members with the content of the master object.
        /// <para>NOTE: The changedCallback is *not* invoked by this method.</para>
        /// </summary>
        /// <param name="master">The master object to copy content from.</param>
        public void InitializeSilent(IUpdateConfig master)
        {
            //--- Copy from master
            m_FirstName = master.FirstName;
            // Fields are assigned directly, bypassing the setters, so no per-field change is
            // reported, even for values that differ.
            m_LastName = master.LastName;
            m_EMail = master.EMail;
            m_Company = master.Company;
            m_Password = master.Password;
            m_CheckForUpdate = master.CheckForUpdate;
            m_CheckForInternalReleases = master.CheckForInternalReleases;
            m_DownloadDirectoryToRemove = master.DownloadDirectoryToRemove;
        }

        #endregion // IUpdateConfig Members
        #region Privates

        /// <summary>
        /// The out parameters write straight into the fields, skipping the setters and their change
        /// reporting; a read that fails partway leaves the earlier fields already replaced.
        /// </summary>
        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_FIRSTNAME, out m_FirstName);
            XmlUtilities.ReadSubnode(rootNode, NODE_LASTNAME, out m_LastName);
            XmlUtilities.ReadSubnode(rootNode, NODE_EMAIL, out m_EMail);
            XmlUtilities.ReadSubnode(rootNode, NODE_COMPANY, out m_Company);
            XmlUtilities.ReadSubnode(rootNode, NODE_PASSWORD, out m_Password);
            // The boolean fields are read through their own overload, so the stored text has to
            // parse as a boolean.
            XmlUtilities.ReadSubnode(rootNode, NODE_CHECKFORUPDATE, out m_CheckForUpdate);
            XmlUtilities.ReadSubnode(rootNode, NODE_CHECKFORINTERNALRELEASES, out m_CheckForInternalReleases);
            XmlUtilities.ReadSubnode(rootNode, NODE_DOWNLOADDIRECTORYTOREMOVE, out m_DownloadDirectoryToRemove);
        }

        #endregion // Privates
        #region Members

        private String m_FirstName;
        private String m_LastName;
        private String m_EMail;
        private String m_Company;
        private String m_Password;
        private Boolean m_CheckForUpdate;
        private Boolean m_CheckForInternalReleases;
        private String m_DownloadDirectoryToRemove;

        #endregion // Members
    }
}
