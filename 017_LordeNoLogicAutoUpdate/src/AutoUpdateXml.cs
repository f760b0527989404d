/*
 * Turns an update-manifest XML stream into a list of release entries, each an immutable record of
 * version, share id, file name, hash, release notes and a test-release flag. Parse deserializes
 * the document into Versions, rejects it when its Product differs from the expected app id, then
 * builds entries through ParseVersion for the current and test versions and through
 * ParseDowngradeVersions for the older ones. The entries are comparable by version alone, and
 * NewerVersionAvailable checks one entry against a given version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using GardeVik.Tools.TraceLog;

using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.AutoUpdate
{
    /// <summary>
    /// Equality and ordering depend only on Version, so two entries with the same version but
    /// different files compare as 0.
    /// </summary>
    internal class AutoUpdateXml : IAutoUpdateInfo, IComparable<AutoUpdateXml>
    {
        /// <summary>
        /// One shared trace source for all instances and the static parsing helpers.
        /// </summary>
        private static readonly Source s_Log = new Source("Logic.AutoUpdateXml");

        /// <summary>
        /// All fields are set once in the constructor and never change.
        /// </summary>
        private readonly Version m_Version;
        private readonly string m_ShareId;
        private readonly string m_Filename;
        private readonly string m_Sha256Hash;
        private readonly string m_ReleaseNotes;
        private readonly bool m_IsTestRelease;

        internal AutoUpdateXml(Version version, string shareId, string fileName, string hash, string releaseNotes, bool isTestRelease)
        {
            m_Version = version;
            m_ShareId = shareId;
            m_Filename = fileName;
            m_Sha256Hash = hash;
            m_ReleaseNotes = releaseNotes;
            m_IsTestRelease = isTestRelease;
        }

        public Version Version
        {
            get { return m_Version; }
        }

        public string ShareId
        {
            get { return m_ShareId; }
        }

        public string FileName
        {
            get { return m_Filename; }
        }

        public string Hash
        {
            get { return m_Sha256Hash; }
        }

        public string ReleaseNotes
        {
            get { return m_ReleaseNotes; }
        }

        public bool IsTestRelease
        {
            get { return m_IsTestRelease; }
        }

        /// <summary>
        /// Returns the result to compare with another AutoUpdateXml
        /// </summary>
        /// <param name="other">other AutoUpdateXml element</param>
        /// <returns>
        /// 1  when other is null or version of this is greater than version of other
        /// 0  when version of this is equal to version of other
        /// -1 when version of this is less than version of other
        /// </returns>
        public int CompareTo(AutoUpdateXml other)
        {
            // A null entry sorts below any real entry, so a sort keeps nulls first.
            if (other == null)
            {
                return 1;
            }

            // Uses Version's field-by-field ordering: 1.2.10 is greater than 1.2.9, because 10 > 9
            // is compared as a number, not as text.
            if (m_Version > other.Version)
            {
                return 1;
            }
            if (m_Version < other.Version)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// True only for a strictly greater version: an entry of 2.1.0 against 2.1.0 gives false,
        /// against 2.0.5 gives true.
        /// </summary>
        internal bool NewerVersionAvailable(Version version)
        {
            return (m_Version > version);
        }

        /// <summary>
        /// Returns the list in this order: current version, test version, old versions, old test
        /// versions. It returns null, not an empty list, when the product does not match or any
        /// step throws. Test entries are added only when includeTestVersions is set.
        /// </summary>
        internal static List<AutoUpdateXml> Parse(Stream xmlStream, string appId, bool includeTestVersions)
        {
            var updateVersions = new List<AutoUpdateXml>();
            var downgradeVersions = new List<AutoUpdateXml>();
            var downgradeTestVersions = new List<AutoUpdateXml>();
            XmlReader reader = null;
            try
            {
                reader = XmlReader.Create(xmlStream);

                // FromTypes returns one serializer per given type, so index 0 is the serializer
                // for Versions.
                var serializer = XmlSerializer.FromTypes(new[] { typeof(Versions) })[0];
                serializer.UnknownNode += HandleUnknownNode;
                serializer.UnknownAttribute += HandleUnknownAttribute;
                var versions = (Versions)serializer.Deserialize(reader);

                // The comparison is ordinal and case-sensitive, and a null appId matches only a
                // manifest with no Product.
                if (appId != versions.Product)
                {
                    s_Log.LogWarning("Parse - Unexpected Product " + versions.Product);
                    return null;
                }

                // add the available version to list
                var verInfo = versions.CurrentVersion;
                // A missing or unparsable current version makes ParseVersion return null, so the
                // list may lack the current entry and still be returned.
                var axml = ParseVersion(verInfo, false);
                if (axml != null)
                {
                    updateVersions.Add(axml);
                    s_Log.LogInformation("Parse - Available Version: " + verInfo.Version);
                }

                // add the available testversion to list (if any and requested)
                if (includeTestVersions && versions.TestVersion != null)
                {
                    verInfo = versions.TestVersion;
                    axml = ParseVersion(verInfo, true);
                    if (axml != null)
                    {
                        updateVersions.Add(axml);
                        s_Log.LogInformation("Parse - Available TestVersion: " + verInfo.Version);
                    }
                }

                // add the downgrade versions
                var downgradeList = versions.OldVersions;
                if (downgradeList != null)
                {
                    downgradeVersions.AddRange(ParseDowngradeVersions(downgradeList, false));
                }

                // add the downgrade testversions (if any and requested)
                if (includeTestVersions)
                {
                    var testDowngradeList = versions.OldTestVersions;
                    if (testDowngradeList != null)
                    {
                        downgradeTestVersions.AddRange(ParseDowngradeVersions(testDowngradeList, true));
                    }
                }

                // Old versions are appended after the available ones, so callers that take the
                // first entries see the newest offers before the downgrades.
                if (downgradeVersions.Count > 0)
                {
                    updateVersions.AddRange(downgradeVersions);
                }

                if (downgradeTestVersions.Count > 0)
                {
                    updateVersions.AddRange(downgradeTestVersions);
                }

                return updateVersions;
            }
            catch (Exception ex)
            {
                // Also reached when a single old-version entry has a bad version string, because
                // ParseDowngradeVersions does not catch it, so one bad entry discards the whole
                // manifest.
                s_Log.LogWarning("Parse - Failed with exception " + ex);
                return null;
            }
            finally
            {
                // With default reader settings, closing the reader leaves the caller's stream
                // open.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private static AutoUpdateXml ParseVersion(VersionInfo versionInfo, bool isTestRelease)
        {
            try
            {
                // Version.Parse throws on malformed or null text, and the catch below turns that
                // into a logged error and a null result.
                var ver = Version.Parse(versionInfo.Version);
                if (null == ver)
                {
                    return null;
                }

                var shareId = versionInfo.ShareId;
                var fname = versionInfo.FileName;
                var hash = versionInfo.Hash;
                var notes = versionInfo.Value;
                return new AutoUpdateXml(ver, shareId, fname, hash, notes, isTestRelease);
            }
            catch (Exception ex)
            {
                s_Log.LogError(string.Format("Error in AutoUpdateXml.ParseVersion: {0}", ex));
                return null;
            }
        }

        /// <summary>
        /// Unlike ParseVersion, this catches nothing, so any bad entry throws to the caller. A null
        /// or empty array yields an empty list.
        /// </summary>
        private static IEnumerable<AutoUpdateXml> ParseDowngradeVersions(VersionInfo[] downgradeVersions, bool isTestRelease)
        {
            var axmllist = new List<AutoUpdateXml>();
            if (downgradeVersions != null && downgradeVersions.Length > 0)
            {
                foreach (var verInfo in downgradeVersions)
                {
                    var ver = Version.Parse(verInfo.Version);
                    var shareId = verInfo.ShareId;
                    var fname = verInfo.FileName;
                    var hash = verInfo.Hash;
                    var notes = verInfo.Value;
                    var axml = new AutoUpdateXml(ver, shareId, fname, hash, notes, isTestRelease);
                    axmllist.Add(axml);
                }
            }
            return axmllist;
        }

        /// <summary>
        /// Unknown elements are only logged, and deserialization goes on without them.
        /// </summary>
        private static void HandleUnknownNode(object sender, XmlNodeEventArgs e)
        {
            s_Log.LogWarning(string.Format("HandleUnknownNode - Unknown Node at line {0} position {1} : {2}\t{3}",
                                            e.LineNumber,
                                            e.LinePosition,
                                            e.Name,
                                            e.Text));
        }

        /// <summary>
        /// Unknown attributes are only logged, so manifests with extra attributes still parse.
        /// </summary>
        private static void HandleUnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            s_Log.LogWarning(string.Format("HandleUnknownAttribute - Unknown Attribute at line {0} position {1} : {2}='{3}'",
                                            e.LineNumber,
                                            e.LinePosition,
                                            e.Attr.Name,
                                            e.Attr.Value));
        }
    }
}
