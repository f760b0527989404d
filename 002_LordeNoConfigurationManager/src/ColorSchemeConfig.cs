/*
 * Holds a versioned color scheme: a list of ColorConfig entries stored under a LordeNoColorScheme
 * element that carries a Version attribute. Saving writes the current version 1.35.4 and then each
 * color's own element. Loading compares the attribute with that version, refuses newer files with
 * an IOException, warns on older ones and then reads the colors through ColorConfig.LoadListFrom.
 * The list is exposed read-only and changes only through AddNewColor, DeleteColor and ClearColors,
 * which report the operation name to Changed. Colors created here share this object's
 * ChangedCallback.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
    // <summary>
    // Implements IColorSchemeConfig for XML based object storage
    // </summary>
    public class ColorSchemeConfig : ConfigurationBase, IColorSchemeConfig
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.ColorSchemeConfig");

        private const String NODE_ROOT = "LordeNoColorScheme";

        private const String ATTR_VERSION = "Version";

        /// <summary>
        /// SaveTo writes this version, and LoadFromInternal accepts it as the upper bound; files
        /// with a lower version load with a warning.
        /// </summary>
        private static readonly Version TheVersion = new Version(1, 35, 4);

        private List<IColorConfig> m_Colors;

        /// <summary>
        /// Each LordeNoColorScheme subnode is version-checked and loaded in turn, so one
        /// newer-version element throws and stops the whole list.
        /// </summary>
        public static List<IColorSchemeConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
        {
            List<IColorSchemeConfig> configList = new List<IColorSchemeConfig>();

            XmlNodeList nodeList = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

            foreach (XmlNode node in nodeList)
            {
                ColorSchemeConfig config = new ColorSchemeConfig(changedCallback);
                config.LoadFromInternal(node);
                configList.Add(config);
            }

            return configList;
        }

        public ColorSchemeConfig(Action<ChangedArgs> changedCallback)

            : base(changedCallback)
        {
            m_Colors = new List<IColorConfig>();
        }

        public ColorSchemeConfig(IColorSchemeConfig master, Action<ChangedArgs> changedCallback)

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

            // The version attribute is written before the colors; LoadFromInternal needs it
            // present on every scheme element it reads.
            XmlUtilities.AppendAttribute(rootNode, ATTR_VERSION, TheVersion.ToString());

            // The cast depends on every entry being a ColorConfig; the add methods,
            // InitializeSilent and ColorConfig.LoadListFrom create only ColorConfig objects.
            foreach (IColorConfig color in Colors)
            {
                ((ColorConfig)color).SaveTo(rootNode);
            }
        }

        public IList<IColorConfig> Colors
        {
            get
            {
                return m_Colors.AsReadOnly();
            }
        }

        public IColorConfig AddNewColor()
        {
            IColorConfig newColorConfig = new ColorConfig(ChangedCallback);

            m_Colors.Add(newColorConfig);

            Changed("AddNewColor", null, null);

            return newColorConfig;
        }

        public IColorConfig AddNewColor(IColorConfig master)
        {
            IColorConfig newColorConfig = new ColorConfig(master, ChangedCallback);

            m_Colors.Add(newColorConfig);

            Changed("AddNewColor", null, null);

            return newColorConfig;
        }

        /// <summary>
        /// Changed fires even when the color was not found; the return value reports whether it
        /// was.
        /// </summary>
        public Boolean DeleteColor(IColorConfig colorConfig)
        {
            Boolean found = m_Colors.Remove(colorConfig);

            Changed("DeleteColor", null, null);

            return found;
        }

        public void ClearColors()
        {
            m_Colors.Clear();

            Changed("ClearColors", null, null);
        }

        public void Initialize(IColorSchemeConfig master)
        {
            InitializeSilent(master);

            Changed();
        }

        /// <summary>
        /// Discards the current colors and rebuilds each of the master's as a new ColorConfig, so
        /// later edits to either scheme do not reach the other's entries.
        /// </summary>
        public void InitializeSilent(IColorSchemeConfig master)
        {
            m_Colors = new List<IColorConfig>();

            foreach (IColorConfig colorConfig in master.Colors)
            {
                IColorConfig newColorConfig = new ColorConfig(colorConfig, ChangedCallback);
                m_Colors.Add(newColorConfig);
            }
        }

        private void LoadFromInternal(XmlNode rootNode)
        {
            // Version check
            Version version = new Version(rootNode.Attributes[ATTR_VERSION].Value);

            // The root element must carry the Version attribute. Versions are compared component
            // by component: XML 1.36 or 1.35.5 throws, and 1.35.3 only warns. XML 1.35 also warns,
            // because its unset build part counts as -1, which is below 4.
            if (version > TheVersion)
            {
                String msg = String.Format("Load - Version {0} in XML is newer than expected version {1}, give up", version.ToString(), TheVersion.ToString());

                s_Log.LogError(msg);

                throw new IOException(msg);
            }
            else if (version < TheVersion)
            {
                String msg = String.Format("Load - Version {0} in XML is older than expected Version {1}.", version.ToString(), TheVersion.ToString());

                s_Log.LogWarning(msg);
            }

            // Load
            m_Colors = ColorConfig.LoadListFrom(rootNode, ChangedCallback);
        }
    }
}
