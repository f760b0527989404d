/*
 * Stores the unit choice for one global physical property: the property number, a flag named
 * UseUnitAsSelectedInXML and the selected unit id. There is no single-element load; instead
 * LoadListFrom builds one object for each Unit subnode of a parent element, because many of these
 * sit side by side there. SaveTo appends one Unit element with three subnodes, and the copy
 * methods take all three values from another IUnitConfig. The setters call Changed only on a real
 * change.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Unit chosen for one global physical property.
    /// </summary>
    public class UnitConfig : ConfigurationBase, IUnitConfig
    {
        private const string NODE_ROOT = "Unit";

        private const string NODE_GLOBALPHYSICALPROPERTY = "GlobalPhysicalProperty";
        private const string NODE_USEUNITASSELECTEDINXML = "UseUnitAsSelectedInXML";
        private const string NODE_SELECTEDUNITID = "SelectedUnitId";

        private uint m_GlobalPhysicalProperty;
        private bool m_UseUnitAsSelectedInXML;
        private int m_SelectedUnitId;

        /// <summary>
        /// The list returned is new and filled in the order GetSubnodes yields the nodes; if it
        /// yields none, the list is empty. Each object reads its fields through LoadFromInternal,
        /// so no Changed call is made.
        /// </summary>
        public static List<IUnitConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IUnitConfig> list = new List<IUnitConfig>();
            foreach (XmlNode node in XmlUtilities.GetSubnodes(parentNode, NODE_ROOT))
            {
                UnitConfig config = new UnitConfig(changedCallback);
                config.LoadFromInternal(node);
                list.Add(config);
            }

            return list;
        }

        public UnitConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_GlobalPhysicalProperty = 0;
            m_UseUnitAsSelectedInXML = false;
            m_SelectedUnitId = 0;
        }

        public UnitConfig(IUnitConfig master, Action<ChangedArgs> changedCallback)
            : this(changedCallback)
        {
            // The chained constructor sets the defaults first, and InitializeSilent then
            // overwrites all three fields.
            InitializeSilent(master);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(rootNode, NODE_GLOBALPHYSICALPROPERTY, GlobalPhysicalProperty);
            XmlUtilities.AppendNode(rootNode, NODE_USEUNITASSELECTEDINXML, UseUnitAsSelectedInXML);
            XmlUtilities.AppendNode(rootNode, NODE_SELECTEDUNITID, SelectedUnitId);
        }

        public uint GlobalPhysicalProperty
        {
            get { return m_GlobalPhysicalProperty; }
            set
            {
                // Example: changing GlobalPhysicalProperty from 3 to 4 calls Changed with the node
                // name, 3 and 4; setting 4 again does nothing.
                if (m_GlobalPhysicalProperty == value) return;
                uint oldValue = m_GlobalPhysicalProperty;
                m_GlobalPhysicalProperty = value;
                Changed(NODE_GLOBALPHYSICALPROPERTY, oldValue, value);
            }
        }

        public bool UseUnitAsSelectedInXML
        {
            get { return m_UseUnitAsSelectedInXML; }
            set
            {
                if (m_UseUnitAsSelectedInXML == value) return;
                bool oldValue = m_UseUnitAsSelectedInXML;
                m_UseUnitAsSelectedInXML = value;
                Changed(NODE_USEUNITASSELECTEDINXML, oldValue, value);
            }
        }

        public int SelectedUnitId
        {
            get { return m_SelectedUnitId; }
            set
            {
                if (m_SelectedUnitId == value) return;
                int oldValue = m_SelectedUnitId;
                m_SelectedUnitId = value;
                Changed(NODE_SELECTEDUNITID, oldValue, value);
            }
        }

        public void Initialize(IUnitConfig master)
        {
            InitializeSilent(master);
            // Changed is called once, after all three fields have been copied directly.
            Changed();
        }

        public void InitializeSilent(IUnitConfig master)
        {
            m_GlobalPhysicalProperty = master.GlobalPhysicalProperty;
            m_UseUnitAsSelectedInXML = master.UseUnitAsSelectedInXML;
            m_SelectedUnitId = master.SelectedUnitId;
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Each value is read from the subnode with the same name SaveTo writes, so a saved
            // element loads back to the same three values.
            XmlUtilities.ReadSubnode(rootNode, NODE_GLOBALPHYSICALPROPERTY, out m_GlobalPhysicalProperty);
            XmlUtilities.ReadSubnode(rootNode, NODE_USEUNITASSELECTEDINXML, out m_UseUnitAsSelectedInXML);
            XmlUtilities.ReadSubnode(rootNode, NODE_SELECTEDUNITID, out m_SelectedUnitId);
        }
    }
}
