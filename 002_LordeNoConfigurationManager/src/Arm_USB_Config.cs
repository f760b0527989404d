/*
 * Holds the scan rate and serial number of an Arm device on USB, plus its auto-read settings, and
 * moves them between XML and another IArm_USB_Config. Setters report each real change with its old
 * and new value. Silent loading and copying write the fields directly, and Initialize follows a
 * silent copy with one report for the whole object. The auto-read child shares the callback and is
 * written inside this object's element after the two values.
 */
using System;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Arm device on USB.
    /// </summary>
    public class Arm_USB_Config : ConfigurationBase, IArm_USB_Config
    {
        private const string NODE_ROOT = "Arm_USB_Config";

        private const string NODE_SCANRATEMILLISECONDS = "ScanRateMilliseconds";
        private const string NODE_SERIALNUMBER = "SerialNumber";

        private int m_ScanRateMilliseconds;
        private string m_SerialNumber;

        public Arm_USB_Config(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_ScanRateMilliseconds = 0;
            // The unset serial number is an empty string rather than null.
            m_SerialNumber = string.Empty;
            AutoReadSettings = new AutoReadSettings(changedCallback);
        }

        public Arm_USB_Config(IArm_USB_Config master, Action<ChangedArgs> changedCallback)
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
            XmlUtilities.AppendNode(rootNode, NODE_SERIALNUMBER, SerialNumber);
            ((AutoReadSettings)AutoReadSettings).SaveTo(rootNode);
        }

        public int ScanRateMilliseconds
        {
            get { return m_ScanRateMilliseconds; }
            set
            {
                if (m_ScanRateMilliseconds == value) return;
                int oldValue = m_ScanRateMilliseconds;
                m_ScanRateMilliseconds = value;
                Changed(NODE_SCANRATEMILLISECONDS, oldValue, value);
            }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set
            {
                // String == compares contents, so assigning an equal string, even a different
                // instance, reports nothing.
                if (m_SerialNumber == value) return;
                string oldValue = m_SerialNumber;
                m_SerialNumber = value;
                Changed(NODE_SERIALNUMBER, oldValue, value);
            }
        }

        public IAutoReadSettings AutoReadSettings { get; private set; }

        public void Initialize(IArm_USB_Config master)
        {
            InitializeSilent(master);
            // Only one whole-object change is reported, with no element or values, after all
            // fields and the auto-read child have been copied.
            Changed();
        }

        public void InitializeSilent(IArm_USB_Config master)
        {
            m_ScanRateMilliseconds = master.ScanRateMilliseconds;
            m_SerialNumber = master.SerialNumber;
            ((AutoReadSettings)AutoReadSettings).InitializeSilent(master.AutoReadSettings);
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            XmlUtilities.ReadSubnode(rootNode, NODE_SCANRATEMILLISECONDS, out m_ScanRateMilliseconds);
            // Fields are filled directly, bypassing the setters, so loading reports no change.
            XmlUtilities.ReadSubnode(rootNode, NODE_SERIALNUMBER, out m_SerialNumber);
            ((AutoReadSettings)AutoReadSettings).LoadFromSilent(rootNode);
        }
    }
}
