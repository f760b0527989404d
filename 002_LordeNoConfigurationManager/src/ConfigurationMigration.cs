/*
 * Brings an XML configuration up to the newest version by stepping through every intermediate
 * version. ConfigurationVersions keeps the known versions newest first, and the first one is the
 * current version. Migrate reads the root's Version attribute and converts the document to an
 * XDocument. For each adjacent pair of versions it applies the removals, additions and value
 * changes that ConfigurationChanges lists for the target version, then rewrites Version
 * attributes. Each change names a dotted element path, which the three recursive helpers walk in
 * the same way. Any exception is logged and the input document is returned unmigrated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
    //+===========================================================================
    // Data management for migration (us 1659)
    //

    #region *** Version management ***

    public static class ConfigurationVersions
    {
        /// <summary>
        /// Gets configuration versions
        /// IMPORTANT: add new version always at the beginning of the list
        /// </summary>
        public static List<Version> Versions
        {
            // Returns the list instance itself, so a caller that edits it also changes
            // CurrentVersion and the migration steps.
            get
            {
                return m_Versions;
            }
        }

        public static Version CurrentVersion
        {
            // Relies on newest-first order: index 0 is the current version.
            get { return m_Versions[0]; }
        }

        /// <summary>
        /// Order matters here. Migration walks from a version's index toward index 0, one neighbour
        /// at a time, so a new version must go first and every version that carries changes must be
        /// listed.
        /// </summary>
        private static readonly List<Version> m_Versions = new List<Version>
        {
            new Version(1,35,4), new Version(1,35,3), new Version(1,35,2), new Version(1,33,4), new Version(1,33,2),
            new Version(1,33,1), new Version(1,31,2), new Version(1,29,0), new Version(1,27,7), new Version(1,27,5),
            new Version(1,27,4), new Version(1,27,3), new Version(1,25,6), new Version(1,25,2), new Version(1,23,3),
            new Version(1,23,2), new Version(1,23,0), new Version(1,22,0), new Version(1,21,0), new Version(1,20,0),
            new Version(1,15,0), new Version(1,13,0), new Version(1,12,0), new Version(1,11,0), new Version(1,8,0),
            new Version(1,6,0), new Version(1,5,0), new Version(1,4,0), new Version(1,3,0), new Version(1,2,0),
            new Version(1,1,0)
        };
    }

    #endregion

    #region *** Migration Execution ***

    /// <summary>
    /// Configuration migration
    /// </summary>
    public class ConfigurationMigrator
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.ConfigurationMigrator");

        public ConfigurationMigrator()
        {
        }

        /// <summary>
        /// Checks the configuration file for an older version.
        /// If the version is older than the latest version, migrate the configuration file to the latest version.
        /// </summary>
        /// <param name="doc">The Configuration Document</param>
        public XmlDocument Migrate(XmlDocument doc)
        {
            // Any exception below, such as a missing Version attribute or a version not in the
            // list, is logged. The original document is then returned; the steps only ever work on
            // a converted copy.
            try
            {
                //Means no node included in configuration document -> No migration needed. Abort migration.
                if (doc.DocumentElement == null)
                {
                    s_Log.LogWarning("Migrate - No nodes included in " + doc.Name);
                    return doc;
                }

                //Getting the root type. Root is the document element, whatever nodes precede it.
                var rootNode = doc.DocumentElement;
                var xmlVersion = new Version(rootNode.Attributes["Version"].Value);
                // Only an exact match with the current version skips migration. Any other version
                // goes to the step loop, including a newer one that is not listed.
                if (xmlVersion == ConfigurationVersions.CurrentVersion)
                {
                    s_Log.LogInformation("Migrate - Configuration (fragment) " + rootNode.Name + " has newest version " + xmlVersion.ToString() + ". No migration necessary.");
                    return doc;
                }
                else
                {
                    s_Log.LogInformation("Migrate - Configuration (fragment) " + rootNode.Name + " needs to be migrated. From version " + xmlVersion.ToString() + " to " + ConfigurationVersions.CurrentVersion.ToString() +
                        ".");
                    var xDoc = ToXDocument(doc);

                    Migrate(xDoc, xmlVersion);

                    var xmlDoc = ToXmlDocument(xDoc);
                    return xmlDoc;
                }
            }
            catch (Exception ex)
            {
                s_Log.LogError("Migrate - Migration of " + doc.Name + " failed with exception " + ex.ToString());
                return doc;
            }
        }

        //+===========================================================================
        // Handle different Version steps (us 1659)
        //

        private void Migrate(XDocument xDoc, Version xmlVersion)
        {
            var versions = ConfigurationVersions.Versions;
            // First throws when the version is not listed, and the public Migrate answers that
            // with the unmigrated document. Example: 1.33.4 sits at index 3, so the loop runs i =
            // 3, 2, 1 and steps 1.33.4 → 1.35.2 → 1.35.3 → 1.35.4.
            Version version = versions.First(oneElem => oneElem == xmlVersion);
            int migrationIndex = versions.IndexOf(version);
            for (int i = migrationIndex; i > 0; i--)
            {
                Migrate(xDoc, versions[i], versions[i - 1]);
            }
        }

        private void Migrate(XDocument xDoc, Version fromVersion, Version toVersion)
        {
            // Changes are selected by comparing their Version string with toVersion.ToString(),
            // for example "1.35.4", and run in the order removals, additions, value changes. The
            // first RootNode segment is searched at any depth with Descendants; the remaining
            // segments are matched as direct children.
            s_Log.LogInformation("             * Migrate from " + fromVersion.ToString() + " to " + toVersion.ToString());
            var tobeRemove = ConfigurationChanges.Removals.Where(oneElem => oneElem.Version == toVersion.ToString());
            foreach (var removal in tobeRemove)
            {
                var roots = Regex.Split(removal.RootNode, @"\.");
                var configRoots = xDoc.Descendants(roots[0]);
                foreach (var configRoot in configRoots)
                {
                    RemoveRecursive(removal, configRoot, 0);
                }
            }

            var tobeAdd = ConfigurationChanges.Additions.Where(oneElem => oneElem.Version == toVersion.ToString());
            foreach (var addition in tobeAdd)
            {
                var roots = Regex.Split(addition.RootNode, @"\.");
                var configRoots = xDoc.Descendants(roots[0]);
                foreach (var configRoot in configRoots)
                {
                    AddRecursive(addition, configRoot, 0);
                }
                // AdditionCount is state on the Addition object that picks InitialValues per
                // target. Resetting it after all roots makes the next run start again at the first
                // value.
                addition.AdditionCount = 0;
            }

            var tobeChanged = ConfigurationChanges.ValueChanges.Where(oneElem => oneElem.Version == toVersion.ToString());
            foreach (var change in tobeChanged)
            {
                var roots = Regex.Split(change.RootNode, @"\.");
                var configRoots = xDoc.Descendants(roots[0]);
                foreach (var configRoot in configRoots)
                {
                    ChangeValueRecursive(change, configRoot, 0);
                }
            }

            //Update version changes
            var final = xDoc.Descendants().Where(s => s.HasAttributes && s.FirstAttribute.Name == "Version");
            // Descendants() includes the root. Only elements whose first attribute is named
            // Version get the new version; a Version attribute in any other position is left as
            // is.
            foreach (var elem in final)
            {
                elem.FirstAttribute.SetValue(toVersion.ToString());
            }
        }

        //+===========================================================================
        // Addition createion  (us 1659)
        //

        private void AddRecursive(Addition addition, XElement currentNode, int currentDepth)
        {
            // The path is split on dots. While deeper segments remain, the method recurses into
            // child elements named by the next segment; otherwise the current node is the target.
            // Example: RootNode "A.B" starts at every A, recurses into its B children at depth 1
            // and adds there.
            var roots = Regex.Split(addition.RootNode, @"\.");
            if (currentDepth + 1 < roots.Length)
            {
                currentDepth++;
                var elements = currentNode.Elements(roots[currentDepth]);
                foreach (var element in elements)
                {
                    AddRecursive(addition, element, currentDepth);
                }
                return;
            }

            string value = addition.InitialValue;
            // With InitialValues, the nth target reached gets the nth value and later targets
            // reuse the last one, so values [x, y] over three targets give x, y, y. Without
            // InitialValues every target gets InitialValue.
            if (addition.InitialValues != null)
            {
                var index = Math.Min(addition.AdditionCount, addition.InitialValues.Count - 1);
                value = addition.InitialValues[index];
                addition.AdditionCount++;
            }

            // Appends Count identical elements after the target's existing children. A Count of 0
            // adds nothing but still logs.
            for (int i = 0; i < addition.Count; i++)
            {
                currentNode.Add(new XElement(addition.NewNode, value));
            }
            s_Log.LogInformation("                + " + addition.RootNode + "." + addition.NewNode + " (" + value + ")");
        }

        //+===========================================================================
        // Removal execution (us 1659)
        //

        private void RemoveRecursive(Removal removal, XElement currentNode, int currentDepth)
        {
            // Walks the path the same way as AddRecursive.
            var roots = Regex.Split(removal.RootNode, @"\.");
            if (currentDepth + 1 < roots.Length)
            {
                currentDepth++;
                var elements = currentNode.Elements(roots[currentDepth]);
                foreach (var element in elements)
                {
                    RemoveRecursive(removal, element, currentDepth);
                }
                return;
            }

            // ToList takes a snapshot first, because removing elements while enumerating the lazy
            // Elements sequence would disturb that enumeration. Every matching child is removed,
            // and nothing happens when there is none.
            var nodesTobeRemoved = currentNode.Elements(removal.NodeToBeDeleted).ToList();
            foreach (var node in nodesTobeRemoved)
            {
                node.Remove();
                s_Log.LogInformation("                - " + removal.RootNode + "." + removal.NodeToBeDeleted);
            }
        }

        //+===========================================================================
        // Change value execution (us 1659)
        //

        private void ChangeValueRecursive(ValueChange change, XElement currentNode, int currentDepth)
        {
            var roots = Regex.Split(change.RootNode, @"\.");
            if (currentDepth + 1 < roots.Length)
            {
                currentDepth++;
                var elements = currentNode.Elements(roots[currentDepth]);
                foreach (var element in elements)
                {
                    ChangeValueRecursive(change, element, currentDepth);
                }
                return;
            }

            // The target must contain the named child. If it does not, Element returns null and
            // the access throws, which stops the whole migration and makes the public Migrate
            // return the unmigrated document. Only the first child with that name is changed.
            var oldValue = currentNode.Element(change.NodeWithValueToBeChanged).Value;
            currentNode.Element(change.NodeWithValueToBeChanged).SetValue(change.NewValue);
            s_Log.LogInformation("                0 " + change.RootNode + "." + change.NodeWithValueToBeChanged + " (old: " + oldValue + ", new: " + change.NewValue + ")");
        }

        private static XmlDocument ToXmlDocument(XDocument xDocument)
        {
            var xmlDocument = new XmlDocument();
            // Reads the XDocument back into a new XmlDocument through an XmlReader.
            using (var xmlReader = xDocument.CreateReader())
                xmlDocument.Load(xmlReader);
            return xmlDocument;
        }

        private static XDocument ToXDocument(XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                // MoveToContent skips any declaration, comments or processing instructions, so
                // loading starts at the root element.
                nodeReader.MoveToContent();
                return XDocument.Load(nodeReader);
            }
        }
    }

    #endregion
}
