/*
 * Keeps an ordered list of Quality items, loads it from and saves it to one Qualities XML element,
 * and can copy it from another IQualitiesConfig. The add, delete and clear methods call Changed
 * with the method's name and null values after each edit. Loading and silent copying replace the
 * list without any Changed call. Each item gets this object's change callback, so edits inside an
 * item are reported through the same callback.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The quality limits of all logger columns and channels.
    /// </summary>
    public class QualitiesConfig : ConfigurationBase, IQualitiesConfig
    {
        private const string NODE_ROOT = "Qualities";

        private List<IQuality> m_Qualities;

        public QualitiesConfig(Action<ChangedArgs> changedCallback)
            : base(changedCallback)
        {
            m_Qualities = new List<IQuality>();
        }

        public QualitiesConfig(IQualitiesConfig master, Action<ChangedArgs> changedCallback)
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

            // The cast holds because the add methods, InitializeSilent and Quality.LoadListFrom
            // all put Quality objects into the list.
            foreach (IQuality item in m_Qualities)
            {
                ((Quality)item).SaveTo(rootNode);
            }
        }

        public IList<IQuality> Qualities
        {
            // Returns a read-only view of the list current at the time of the call;
            // InitializeSilent and loading assign a new list, so a view taken earlier keeps
            // showing the replaced one.
            get { return m_Qualities.AsReadOnly(); }
        }

        public IQuality AddNewQualitie()
        {
            IQuality item = new Quality(ChangedCallback);
            m_Qualities.Add(item);
            Changed("AddNewQualitie", null, null);
            return item;
        }

        public IQuality AddNewQualitie(IQuality master)
        {
            IQuality item = new Quality(master, ChangedCallback);
            m_Qualities.Add(item);
            Changed("AddNewQualitie", null, null);
            return item;
        }

        public bool DeleteQualitie(IQuality item)
        {
            // Changed is called even when the item was not in the list and false is returned.
            bool ret = m_Qualities.Remove(item);
            Changed("DeleteQualitie", null, null);
            return ret;
        }

        public void ClearQualities()
        {
            m_Qualities.Clear();
            Changed("ClearQualities", null, null);
        }

        public void Initialize(IQualitiesConfig master)
        {
            InitializeSilent(master);
            Changed();
        }

        public void InitializeSilent(IQualitiesConfig master)
        {
            m_Qualities = new List<IQuality>();
            foreach (IQuality item in master.Qualities)
            {
                m_Qualities.Add(new Quality(item, ChangedCallback));
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            m_Qualities = Quality.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
