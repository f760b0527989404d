/*
 * Pairs a channel name with a logger column number and maps the pair to a ModbusColumn element. It
 * has no public load method: columns are read only through the static LoadListFrom, which builds
 * one object for each ModbusColumn child. SaveTo writes a single element, and the owner calls it
 * once per column.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One logger column of one channel scanned over Modbus.
    /// </summary>
    public class ModbusColumnConfig : ConfigurationBase, IModbusColumnConfig
    {
        private const string NODE_ROOT = "ModbusColumn";

        private const string NODE_CHANNEL = "Channel";
        private const string NODE_LOGGERCOL = "LoggerCol";

        private string m_Channel;
        private uint m_LoggerCol;

        /// <summary>
        /// Each ModbusColumn child under parentNode becomes one object, in the order GetSubnodes
        /// returns them, and all of them share changedCallback. If there are no matching children,
        /// the result is an empty list.
        /// </summary>
        public static List<IModbusColumnConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IModbusColumnConfig> list = new List<IModbusColumnConfig>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                ModbusColumnConfig config = new ModbusColumnConfig(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public ModbusColumnConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Channel = string.Empty;
            m_LoggerCol = 0;
        }

        public ModbusColumnConfig(IModbusColumnConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_CHANNEL, Channel);
            XmlUtilities.AppendNode(rootNode, NODE_LOGGERCOL, LoggerCol);
        }

        public string Channel
        {
            get { return m_Channel; }
            set
            {
                // An equal string returns early, so assigning the current value makes no Changed
                // call.
                if (m_Channel == value) return;
                string oldValue = m_Channel;
                m_Channel = value;
                Changed(NODE_CHANNEL, oldValue, value);
            }
        }

        public uint LoggerCol
        {
            get { return m_LoggerCol; }
            set
            {
                if (m_LoggerCol == value) return;
                uint oldValue = m_LoggerCol;
                m_LoggerCol = value;
                Changed(NODE_LOGGERCOL, oldValue, value);
            }
        }

        public void Initialize(IModbusColumnConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        /// <summary>
        /// Copies both values into the fields and bypasses the setters, so no Changed call is made
        /// here; Initialize adds one afterwards.
        /// </summary>
        public void InitializeSilent(IModbusColumnConfig master)
        {
            m_Channel = master.Channel;
            m_LoggerCol = master.LoggerCol;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Both values are read straight into the fields, again without Changed calls.
            XmlUtilities.ReadSubnode(rootNode, NODE_CHANNEL, out m_Channel);
            XmlUtilities.ReadSubnode(rootNode, NODE_LOGGERCOL, out m_LoggerCol);
        }
    }
}
