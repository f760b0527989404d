/*
 * Holds the serial number of a recently used device and maps it to an LRUDeviceInfo element with a
 * SerialNumber child, or copies it from another instance.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Identifies the device of a recently used connection.
    /// </summary>
    public class LRUDeviceInfo : ConfigurationBase, ILRUDeviceInfo
    {
        private const string NODE_ROOT = "LRUDeviceInfo";

        private const string NODE_SERIALNUMBER = "SerialNumber";

        private string m_SerialNumber;

        public LRUDeviceInfo(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_SerialNumber = string.Empty;
        }

        public LRUDeviceInfo(ILRUDeviceInfo master, Action<ChangedArgs> changedCallback)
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

            XmlUtilities.AppendNode(rootNode, NODE_SERIALNUMBER, SerialNumber);
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set
            {
                // An equal value returns early, so Changed runs only on a real change and receives
                // the node name with the old and new values.
                if (m_SerialNumber == value) return;
                string oldValue = m_SerialNumber;
                m_SerialNumber = value;
                Changed(NODE_SERIALNUMBER, oldValue, value);
            }
        }

        public void Initialize(ILRUDeviceInfo master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Writes the field directly and bypasses the setter, so no Changed call is made;
        /// Initialize adds one Changed call afterwards.
        /// </summary>
        public void InitializeSilent(ILRUDeviceInfo master)
        {
            m_SerialNumber = master.SerialNumber;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Reads straight into the field, so loading makes no Changed call either.
            XmlUtilities.ReadSubnode(rootNode, NODE_SERIALNUMBER, out m_SerialNumber);
        }
    }
}
