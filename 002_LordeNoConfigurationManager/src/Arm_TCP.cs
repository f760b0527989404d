/*
 * Holds the scan rate of an Arm device reached over TCP, together with its own TCP and auto-read
 * settings, and copies them to and from XML or another IArm_TCP. Loading and copying write the
 * fields directly and report nothing, while each property setter reports one change through the
 * callback the whole tree shares. Initialize adds a single whole-object report after a silent
 * copy. The two children are created in the constructor with the same callback and are saved and
 * loaded inside this object's own element.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Arm device over TCP.
    /// </summary>
    public class Arm_TCP : ConfigurationBase, IArm_TCP, IConfigurationNode<IArm_TCP>
    {
        private const string NODE_ROOT = "Arm_TCP";

        private const string NODE_SCANRATEMILLISECONDS = "ScanRateMilliseconds";

        private int m_ScanRateMilliseconds;

        public Arm_TCP(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_ScanRateMilliseconds = 0;
            // The children exist from construction on and are never replaced, so the casts to
            // TCPConfig and AutoReadSettings further down always match.
            TCPConfig = new TCPConfig(changedCallback);
            AutoReadSettings = new AutoReadSettings(changedCallback);
        }

        public Arm_TCP(IArm_TCP master, Action<ChangedArgs> changedCallback)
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

            XmlUtilities.AppendNode(rootNode, NODE_SCANRATEMILLISECONDS, ScanRateMilliseconds);
            ((TCPConfig)TCPConfig).SaveTo(rootNode);
            ((AutoReadSettings)AutoReadSettings).SaveTo(rootNode);
        }

        public int ScanRateMilliseconds
        {
            get { return m_ScanRateMilliseconds; }
            set
            {
                // Setting the value it already holds reports nothing.
                if (m_ScanRateMilliseconds == value) return;
                int oldValue = m_ScanRateMilliseconds;
                m_ScanRateMilliseconds = value;
                Changed(NODE_SCANRATEMILLISECONDS, oldValue, value);
            }
        }

        public ITCPConfig TCPConfig { get; private set; }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(IArm_TCP master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IArm_TCP master)
        {
            m_ScanRateMilliseconds = master.ScanRateMilliseconds;
            ((TCPConfig)TCPConfig).InitializeSilent(master.TCPConfig);
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(master.AutoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Reads straight into the field, bypassing the setter, so loading reports no change.
            XmlUtilities.ReadSubnode(rootNode, NODE_SCANRATEMILLISECONDS, out m_ScanRateMilliseconds);
            ((TCPConfig)TCPConfig).LoadFromSilent(rootNode);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
