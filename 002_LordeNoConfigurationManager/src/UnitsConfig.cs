/*
 * Keeps two ordered lists, one of UnitConfig entries and one of ChannelUnitConfig entries, and
 * stores both in a single Units XML element. SaveTo writes all the unit elements first and the
 * channel unit elements after them. On load, each list is rebuilt by its own LoadListFrom from
 * that same element. The add, delete and clear methods of each list call Changed with the method
 * name and null values, while loading and silent copying replace both lists without a Changed
 * call. Every item gets this object's change callback.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Global units and the units bound to a channel.
    /// </summary>
    public class UnitsConfig : ConfigurationBase, IUnitsConfig
    {
        private const string NODE_ROOT = "Units";

        private List<IUnitConfig> m_Units;
        private List<IChannelUnitConfig> m_ChannelUnits;

        public UnitsConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Units = new List<IUnitConfig>();
            m_ChannelUnits = new List<IChannelUnitConfig>();
        }

        public UnitsConfig(IUnitsConfig master, Action<ChangedArgs> changedCallback)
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

            // The UnitConfig cast holds because the add methods, InitializeSilent and
            // UnitConfig.LoadListFrom all create UnitConfig objects.
            foreach (IUnitConfig item in m_Units)
            {
                ((UnitConfig)item).SaveTo(rootNode);
            }
            foreach (IChannelUnitConfig item in m_ChannelUnits)
            {
                ((ChannelUnitConfig)item).SaveTo(rootNode);
            }
        }

        public IList<IUnitConfig> Units
        {
            // The read-only view wraps the list current at the time of the call; InitializeSilent
            // and loading assign new lists, so older views keep showing the replaced one.
            get { return m_Units.AsReadOnly(); }
        }

        public IUnitConfig AddNewUnit()
        {
            IUnitConfig item = new UnitConfig(ChangedCallback);
            m_Units.Add(item);
            Changed("AddNewUnit", null, null);
            return item;
        }

        public IUnitConfig AddNewUnit(IUnitConfig master)
        {
            // The item added is a copy of master, not master itself, so later edits to master do
            // not reach this list.
            IUnitConfig item = new UnitConfig(master, ChangedCallback);
            m_Units.Add(item);
            Changed("AddNewUnit", null, null);
            return item;
        }

        public bool DeleteUnit(IUnitConfig item)
        {
            // Changed is called whether or not the item was found; the return value tells which.
            bool ret = m_Units.Remove(item);
            Changed("DeleteUnit", null, null);
            return ret;
        }

        public void ClearUnits()
        {
            m_Units.Clear();
            Changed("ClearUnits", null, null);
        }

        public IList<IChannelUnitConfig> ChannelUnits
        {
            get { return m_ChannelUnits.AsReadOnly(); }
        }

        public IChannelUnitConfig AddNewChannelUnit()
        {
            IChannelUnitConfig item = new ChannelUnitConfig(ChangedCallback);
            m_ChannelUnits.Add(item);
            Changed("AddNewChannelUnit", null, null);
            return item;
        }

        public IChannelUnitConfig AddNewChannelUnit(IChannelUnitConfig master)
        {
            IChannelUnitConfig item = new ChannelUnitConfig(master, ChangedCallback);
            m_ChannelUnits.Add(item);
            Changed("AddNewChannelUnit", null, null);
            return item;
        }

        public bool DeleteChannelUnit(IChannelUnitConfig item)
        {
            bool ret = m_ChannelUnits.Remove(item);
            Changed("DeleteChannelUnit", null, null);
            return ret;
        }

        public void ClearChannelUnits()
        {
            m_ChannelUnits.Clear();
            Changed("ClearChannelUnits", null, null);
        }

        public void Initialize(IUnitsConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IUnitsConfig master)
        {
            // New lists are built instead of clearing the old ones, and every master item is
            // copied into a new object, so this object shares no items with master.
            m_Units = new List<IUnitConfig>();
            foreach (IUnitConfig item in master.Units)
            {
                m_Units.Add(new UnitConfig(item, ChangedCallback));
            }
            m_ChannelUnits = new List<IChannelUnitConfig>();
            foreach (IChannelUnitConfig item in master.ChannelUnits)
            {
                m_ChannelUnits.Add(new ChannelUnitConfig(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Both lists are rebuilt from the same Units element, replacing whatever they held.
            m_Units = UnitConfig.LoadListFrom(rootNode, ChangedCallback);
            m_ChannelUnits = ChannelUnitConfig.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
