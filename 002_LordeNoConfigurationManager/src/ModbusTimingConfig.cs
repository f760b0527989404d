/*
 * Holds a custom-timing switch together with a read timeout, a retry count and a wait between
 * retries, and maps them to a ModbusTiming element with one child per value. The four values start
 * at false or zero. Each setter reports a real change through Changed, while loading and copying
 * write the fields directly without it. Initialize adds one Changed call after a copy.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Modbus read timeout and retries.
    /// </summary>
    public class ModbusTimingConfig : ConfigurationBase, IModbusTimingConfig
    {
        private const string NODE_ROOT = "ModbusTiming";

        /// <summary>
        /// These child element names are also passed to Changed as the name of the value that
        /// changed.
        /// </summary>
        private const string NODE_USECUSTOMTIMINGSETTINGS = "UseCustomTimingSettings";
        private const string NODE_READTIMEOUTMILLISECONDS = "ReadTimeoutMilliseconds";
        private const string NODE_RETRYCOUNT = "RetryCount";
        private const string NODE_WAITTORETRYMILLISECONDS = "WaitToRetryMilliseconds";

        private bool m_UseCustomTimingSettings;
        /// <summary>
        /// The three numeric fields are unsigned, so a negative timeout, count or wait cannot be
        /// stored; zero is the starting value.
        /// </summary>
        private uint m_ReadTimeoutMilliseconds;
        private uint m_RetryCount;
        private uint m_WaitToRetryMilliseconds;

        public ModbusTimingConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_UseCustomTimingSettings = false;
            m_ReadTimeoutMilliseconds = 0;
            m_RetryCount = 0;
            m_WaitToRetryMilliseconds = 0;
        }

        /// <summary>
        /// Starts from the defaults set by the first constructor, then copies master over them.
        /// </summary>
        public ModbusTimingConfig(IModbusTimingConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            // Finds the ModbusTiming child of parentNode by name before reading the values inside
            // it.
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // The four children are written in the same order LoadFromInternal reads them.
            XmlUtilities.AppendNode(rootNode, NODE_USECUSTOMTIMINGSETTINGS, UseCustomTimingSettings);
            XmlUtilities.AppendNode(rootNode, NODE_READTIMEOUTMILLISECONDS, ReadTimeoutMilliseconds);
            XmlUtilities.AppendNode(rootNode, NODE_RETRYCOUNT, RetryCount);
            XmlUtilities.AppendNode(rootNode, NODE_WAITTORETRYMILLISECONDS, WaitToRetryMilliseconds);
        }

        public bool UseCustomTimingSettings
        {
            get { return m_UseCustomTimingSettings; }
            set
            {
                // Assigning the current value returns early; for example, setting false on a new
                // object makes no Changed call.
                if (m_UseCustomTimingSettings == value) return;
                bool oldValue = m_UseCustomTimingSettings;
                m_UseCustomTimingSettings = value;
                Changed(NODE_USECUSTOMTIMINGSETTINGS, oldValue, value);
            }
        }

        public uint ReadTimeoutMilliseconds
        {
            get { return m_ReadTimeoutMilliseconds; }
            set
            {
                if (m_ReadTimeoutMilliseconds == value) return;
                uint oldValue = m_ReadTimeoutMilliseconds;
                m_ReadTimeoutMilliseconds = value;
                Changed(NODE_READTIMEOUTMILLISECONDS, oldValue, value);
            }
        }

        public uint RetryCount
        {
            get { return m_RetryCount; }
            set
            {
                if (m_RetryCount == value) return;
                uint oldValue = m_RetryCount;
                m_RetryCount = value;
                Changed(NODE_RETRYCOUNT, oldValue, value);
            }
        }

        public uint WaitToRetryMilliseconds
        {
            get { return m_WaitToRetryMilliseconds; }
            set
            {
                if (m_WaitToRetryMilliseconds == value) return;
                uint oldValue = m_WaitToRetryMilliseconds;
                m_WaitToRetryMilliseconds = value;
                Changed(NODE_WAITTORETRYMILLISECONDS, oldValue, value);
            }
        }

        public void Initialize(IModbusTimingConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Copies all four values from master into the fields, skipping the setters and their
        /// change checks.
        /// </summary>
        public void InitializeSilent(IModbusTimingConfig master)
        {
            m_UseCustomTimingSettings = master.UseCustomTimingSettings;
            m_ReadTimeoutMilliseconds = master.ReadTimeoutMilliseconds;
            m_RetryCount = master.RetryCount;
            m_WaitToRetryMilliseconds = master.WaitToRetryMilliseconds;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Reads each value straight into its field, inside the element LoadFromSilent has
            // already located.
            XmlUtilities.ReadSubnode(rootNode, NODE_USECUSTOMTIMINGSETTINGS, out m_UseCustomTimingSettings);
            XmlUtilities.ReadSubnode(rootNode, NODE_READTIMEOUTMILLISECONDS, out m_ReadTimeoutMilliseconds);
            XmlUtilities.ReadSubnode(rootNode, NODE_RETRYCOUNT, out m_RetryCount);
            XmlUtilities.ReadSubnode(rootNode, NODE_WAITTORETRYMILLISECONDS, out m_WaitToRetryMilliseconds);
        }
    }
}
