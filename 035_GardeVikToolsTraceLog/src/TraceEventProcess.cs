/*
 * Keeps a yes/no display switch for each process and the list of these processes by name, and
 * copies that list to and from plain XML-serializable classes. Enabled raises the modification
 * notice only when its value really changes. The list subscribes to each entry it adds and so
 * hears that notice. Loading from XML suspends notices, clears and refills the list, then resumes
 * them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// A process (its id, or "?") whose events are shown while it is enabled.
    /// </summary>
    internal class TraceEventProcess : ModificationManager
    {
        private readonly string m_Name;
        private bool m_Enabled;

        public TraceEventProcess(string name, bool enabled)
        {
            m_Name = name;
            m_Enabled = enabled;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                // Setting the value it already has raises no notice.
                if (value != m_Enabled)
                {
                    m_Enabled = value;
                    HandleModification();
                }
            }
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    internal class TraceEventProcessList : TraceEventItemList<TraceEventProcess>
    {
        protected override TraceEventProcess CreateItem(string name)
        {
            // A process not seen before starts enabled, so its events are shown until someone
            // turns them off.
            return new TraceEventProcess(name, true);
        }

        internal void CloneFrom(TraceEventProcessListXml clone)
        {
            SuspendNotifications();
            Clear();
            foreach (TraceEventProcessXml xml in clone.Processes)
            {
                // Entries go in through Add, not Register, so no notice is raised for each one;
                // each keeps the Enabled flag stored in the XML.
                Add(xml.Name, new TraceEventProcess(xml.Name, xml.Enabled));
            }
            ResumeNotifications();
        }

        internal TraceEventProcessListXml CreateClone()
        {
            TraceEventProcessListXml clone = new TraceEventProcessListXml();
            // The loop runs over the copy of the entries that GetEnumerator takes under the lock,
            // so entries added during the loop are left out.
            foreach (TraceEventProcess process in this)
            {
                clone.Processes.Add(new TraceEventProcessXml { Name = process.Name, Enabled = process.Enabled });
            }
            return clone;
        }
    }

    public class TraceEventProcessListXml
    {
        /// <summary>
        /// Each entry is written as a repeated Process element directly under the list element,
        /// with no wrapping array element.
        /// </summary>
        [XmlElement("Process")] public List<TraceEventProcessXml> Processes = new List<TraceEventProcessXml>();
    }

    public class TraceEventProcessXml
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public bool Enabled;
    }
}
