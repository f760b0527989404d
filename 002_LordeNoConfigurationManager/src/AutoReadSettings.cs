/*
 * Holds two enum choices about what is read automatically, stores them in XML as enum names and
 * copies them from another IAutoReadSettings. Setters report each real change. Loading and silent
 * copying set the fields directly, and Initialize sends one whole-object report afterwards.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// What is read from the device when a connection opens.
    /// </summary>
    public class AutoReadSettings : ConfigurationBase, IAutoReadSettings
    {
        private const string NODE_ROOT = "AutoReadSettings";

        private const string NODE_AUTOREADCONNECT = "AutoReadConnect";
        private const string NODE_AUTOREADSNAPS = "AutoReadSnaps";

        private EAutoReadOnConnect m_AutoReadConnect;
        private EAutoReadSnaps m_AutoReadSnaps;

        public AutoReadSettings(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            // Both start at the enum's zero value, whichever member that is.
            m_AutoReadConnect = default(EAutoReadOnConnect);
            m_AutoReadSnaps = default(EAutoReadSnaps);
        }

        public AutoReadSettings(IAutoReadSettings master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // ToString writes the member name, which LoadFromInternal turns back with Enum.Parse;
            // a value with no named member is written as its number, which Enum.Parse also
            // accepts.
            XmlUtilities.AppendNode(rootNode, NODE_AUTOREADCONNECT, AutoReadConnect.ToString());
            XmlUtilities.AppendNode(rootNode, NODE_AUTOREADSNAPS, AutoReadSnaps.ToString());
        }

        public EAutoReadOnConnect AutoReadConnect
        {
            get { return m_AutoReadConnect; }
            set
            {
                // Returning early keeps repeated assignments of the same value from reaching the
                // listener.
                if (m_AutoReadConnect == value) return;
                EAutoReadOnConnect oldValue = m_AutoReadConnect;
                m_AutoReadConnect = value;
                Changed(NODE_AUTOREADCONNECT, oldValue, value);
            }
        }

        public EAutoReadSnaps AutoReadSnaps
        {
            get { return m_AutoReadSnaps; }
            set
            {
                if (m_AutoReadSnaps == value) return;
                EAutoReadSnaps oldValue = m_AutoReadSnaps;
                m_AutoReadSnaps = value;
                Changed(NODE_AUTOREADSNAPS, oldValue, value);
            }
        }

        public void Initialize(IAutoReadSettings master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IAutoReadSettings master)
        {
            // Copies both fields directly, so nothing is reported.
            m_AutoReadConnect = master.AutoReadConnect;
            m_AutoReadSnaps = master.AutoReadSnaps;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            string strAutoReadConnect;
            XmlUtilities.ReadSubnode(rootNode, NODE_AUTOREADCONNECT, out strAutoReadConnect);
            // Enum.Parse is case-sensitive here and throws if the text is null, empty or matches
            // no member. Text that does not round-trip therefore stops the load at this point and
            // leaves m_AutoReadSnaps at its previous value.
            m_AutoReadConnect = (EAutoReadOnConnect)Enum.Parse(typeof(EAutoReadOnConnect), strAutoReadConnect);
            string strAutoReadSnaps;
            XmlUtilities.ReadSubnode(rootNode, NODE_AUTOREADSNAPS, out strAutoReadSnaps);
            m_AutoReadSnaps = (EAutoReadSnaps)Enum.Parse(typeof(EAutoReadSnaps), strAutoReadSnaps);
        }
    }
}
