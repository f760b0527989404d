/*
 * Keeps an ordered list of quality ranges for a chart and stores it as a ChartQuality XML element
 * whose children are the ranges' own elements. Reading is delegated to QualityRange.LoadListFrom
 * and writing to each range's SaveTo, so the class holds no values of its own beyond the list.
 * Outside code sees the list only through a read-only view. It changes the list through
 * AddNewChartRange, DeleteChartRange and ClearChartRanges, each of which reports its operation
 * name to Changed. New and copied ranges receive this object's ChangedCallback, so edits made
 * inside a range reach the same callback.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    // <summary>
    // Implements IChartQuality for XML based object storage
    // </summary>
    public class ChartQuality : ConfigurationBase, IChartQuality
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.ChartQuality");

        private const string NODE_ROOT = "ChartQuality";

        private List<IQualityRange> m_ChartRanges;

        public static List<IChartQuality> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IChartQuality> configList = new List<IChartQuality>();

            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode node in nodeList)
            {
                ChartQuality config = new ChartQuality(changedCallback);
                config.LoadFromInternal(node);
                configList.Add(config);
            }

            return configList;
        }

        public ChartQuality(Action<ChangedArgs> changedCallback)

            : base(changedCallback)
        {
            m_ChartRanges = new List<IQualityRange>();
        }

        public ChartQuality(IChartQuality master, Action<ChangedArgs> changedCallback)

            : this(changedCallback)
        {
            InitializeSilent(master);
        }

        public void LoadFrom(XmlNode parentNode)
        {
            LoadFromSilent(parentNode);

            Changed();
        }

        public void LoadFromSilent(XmlNode parentNode)
        {
            XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

            LoadFromInternal(rootNode);
        }

        public void SaveTo(XmlNode parentNode)
        {
            XmlElement rootNode = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            // The cast depends on every entry being a QualityRange; the add methods and
            // InitializeSilent create only QualityRange objects.
            foreach (IQualityRange qualityRange in ChartRanges)
            {
                ((QualityRange)qualityRange).SaveTo(rootNode);
            }
        }

        /// <summary>
        /// AsReadOnly wraps the live list, so later adds and deletes show through a view returned
        /// earlier, but callers cannot modify the list through it.
        /// </summary>
        public IList<IQualityRange> ChartRanges
        {
            get
            {
                return m_ChartRanges.AsReadOnly();
            }
        }

        public IQualityRange AddNewChartRange()
        {
            IQualityRange newChartRange = new QualityRange(ChangedCallback);

            m_ChartRanges.Add(newChartRange);

            // Collection edits pass the operation name with null old and new values, since no
            // single property changed.
            Changed("AddNewChartRange", null, null);

            return newChartRange;
        }

        public IQualityRange AddNewChartRange(IQualityRange master)
        {
            IQualityRange newChartRange = new QualityRange(master, ChangedCallback);

            m_ChartRanges.Add(newChartRange);

            Changed("AddNewChartRange", null, null);

            return newChartRange;
        }

        public Boolean DeleteChartRange(IQualityRange qualityRange)
        {
            // Changed is called whether or not the range was in the list; the return value tells
            // the caller which.
            Boolean found = m_ChartRanges.Remove(qualityRange);

            Changed("DeleteChartRange", null, null);

            return found;
        }

        public void ClearChartRanges()
        {
            m_ChartRanges.Clear();

            Changed("ClearChartRanges", null, null);
        }

        public void Initialize(IChartQuality master)
        {
            InitializeSilent(master);

            Changed();
        }

        public void InitializeSilent(IChartQuality master)
        {
            // A fresh list replaces the current one, so existing ranges are dropped and each
            // master range is rebuilt as a new QualityRange object instead of being shared.
            m_ChartRanges = new List<IQualityRange>();

            foreach (IQualityRange colorConfig in master.ChartRanges)
            {
                IQualityRange newColorConfig = new QualityRange(colorConfig, ChangedCallback);
                m_ChartRanges.Add(newColorConfig);
            }
        }



        private void LoadFromInternal(XmlNode rootNode)
        {
            // Replaces the whole list with what is read, discarding any ranges held before.
            m_ChartRanges = QualityRange.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
