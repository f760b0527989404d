/*
 * Holds one source's filter settings and the list of sources, plus two catch-all entries, and
 * copies all of it to and from plain XML-serializable classes. A source subscribes to its
 * event-type set and to both text filter lists and passes their changes on as its own. The list
 * subscribes to each source, so it also hears any nested change. Loading from XML suspends notices
 * while the state is replaced and resumes them afterwards.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GardeVik.Tools.TraceLog.TraceLogSettings;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// Filter settings of one source: whether it is shown at all, which event types, and its
    /// message whitelist and blacklist. An event passes when its type is enabled, it matches the
    /// whitelist (if enabled) and does not match the blacklist (if enabled).
    /// </summary>
    internal class TraceEventSource : ModificationManager
    {
        private readonly string m_Name;
        private bool m_Enabled;
        private readonly TraceEventTypes m_EventTypes = new TraceEventTypes();
        private readonly TextFilterList m_Whitelist = new TextFilterList();
        private readonly TextFilterList m_Blacklist = new TextFilterList();

        public TraceEventSource(string name, bool enabled)
        {
            m_Name = name;
            m_Enabled = enabled;
            // With these subscriptions, a change inside any of the three child objects counts as a
            // change of this source.
            m_EventTypes.AfterModified += Child_AfterModified;
            m_Whitelist.AfterModified += Child_AfterModified;
            m_Blacklist.AfterModified += Child_AfterModified;
        }

        /// <summary>
        /// Name and Enabled come in through the other constructor. CloneFrom then sets Enabled to
        /// the same value, which raises no notice, and copies the types and filters.
        /// </summary>
        internal TraceEventSource(TraceEventSourceXml clone)
            : this(clone.Name, clone.Enabled)
        {
            CloneFrom(clone);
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
                if (value != m_Enabled)
                {
                    m_Enabled = value;
                    HandleModification();
                }
            }
        }

        public TraceEventTypes EventTypes
        {
            get { return m_EventTypes; }
        }

        public TextFilterList Whitelist
        {
            get { return m_Whitelist; }
        }

        public TextFilterList Blacklist
        {
            get { return m_Blacklist; }
        }

        /// <summary>
        /// Skips HandleModification, so listeners are not told of the change.
        /// </summary>
        public void DisableWithoutNotification()
        {
            m_Enabled = false;
        }

        public bool ShouldTrace(TraceEvent traceEvent)
        {
            // The source's own Enabled flag is not checked here. A filter list that is disabled is
            // skipped whatever its entries. For example, type on and whitelist on but not matched
            // gives false. Type on, whitelist off, and blacklist on and matched also gives false.
            return m_EventTypes[traceEvent.Type]
                && (!m_Whitelist.Enabled || m_Whitelist.IsMatched(traceEvent))
                && (!m_Blacklist.Enabled || !m_Blacklist.IsMatched(traceEvent));
        }

        public override string ToString()
        {
            return m_Name;
        }

        /// <summary>
        /// Takes the state of the clone; the name stays.
        /// </summary>
        internal void CloneFrom(TraceEventSourceXml clone)
        {
            SuspendNotifications();
            // Goes through the property, so a real change raises a modification while notices are
            // suspended.
            Enabled = clone.Enabled;
            m_EventTypes.CloneFrom(clone.EventTypes);
            m_Whitelist.CloneFrom(clone.Whitelist);
            m_Blacklist.CloneFrom(clone.Blacklist);
            ResumeNotifications();
        }

        internal TraceEventSourceXml CreateClone()
        {
            return new TraceEventSourceXml
            {
                Name = m_Name,
                Enabled = m_Enabled,
                EventTypes = m_EventTypes.CreateClone(),
                Whitelist = m_Whitelist.CreateClone(),
                Blacklist = m_Blacklist.CreateClone()
            };
        }
    }

    /// <summary>
    /// The sources seen so far, and two catch-all entries that are not in the enumeration: events
    /// of any source must pass "allow only" while it is enabled, and pass by "allow also" while
    /// that is enabled, whatever their own source's settings. Both start disabled.
    /// </summary>
    internal class TraceEventSourceList : TraceEventItemList<TraceEventSource>
    {
        /// <summary>
        /// The two catch-all entries are kept apart from the dictionary, so enumeration, Clear and
        /// the indexer never reach them. For that reason the constructor subscribes to them itself,
        /// since Add never sees them.
        /// </summary>
        private readonly TraceEventSource m_AnySourceAllowAlso = new TraceEventSource("<Any Source: Allow Also>", false);
        private readonly TraceEventSource m_AnySourceAllowOnly = new TraceEventSource("<Any Source: Allow Only>", false);

        public TraceEventSourceList()
        {
            m_AnySourceAllowAlso.AfterModified += Child_AfterModified;
            m_AnySourceAllowOnly.AfterModified += Child_AfterModified;
        }

        public TraceEventSource AnySourceAllowAlso
        {
            get { return m_AnySourceAllowAlso; }
        }

        public TraceEventSource AnySourceAllowOnly
        {
            get { return m_AnySourceAllowOnly; }
        }

        /// <summary>
        /// A source not seen before starts enabled, with a new event-type set and new filter lists.
        /// </summary>
        protected override TraceEventSource CreateItem(string name)
        {
            return new TraceEventSource(name, true);
        }

        internal void CloneFrom(TraceEventSourcesXml clone)
        {
            SuspendNotifications();
            // Clear leaves the two catch-all entries alone; their state is overwritten from the
            // clone instead. Each listed source is built from its XML, name included.
            Clear();
            m_AnySourceAllowAlso.CloneFrom(clone.AnySourceAllowAlso);
            m_AnySourceAllowOnly.CloneFrom(clone.AnySourceAllowOnly);
            foreach (TraceEventSourceXml xml in clone.Sources)
            {
                Add(xml.Name, new TraceEventSource(xml));
            }
            ResumeNotifications();
        }

        internal TraceEventSourcesXml CreateClone()
        {
            TraceEventSourcesXml clone = new TraceEventSourcesXml();
            // The catch-all entries are written apart from Sources because enumerating the list
            // does not yield them.
            clone.AnySourceAllowAlso = m_AnySourceAllowAlso.CreateClone();
            clone.AnySourceAllowOnly = m_AnySourceAllowOnly.CreateClone();
            foreach (TraceEventSource source in this)
            {
                clone.Sources.Add(source.CreateClone());
            }
            return clone;
        }
    }

    public class TraceEventSourcesXml
    {
        /// <summary>
        /// The default element means that an XML lacking a catch-all entry still gives CloneFrom a
        /// non-null object, whose Enabled is false.
        /// </summary>
        [XmlElement] public TraceEventSourceXml AnySourceAllowAlso = new TraceEventSourceXml();
        [XmlElement] public TraceEventSourceXml AnySourceAllowOnly = new TraceEventSourceXml();
        [XmlElement("Source")] public List<TraceEventSourceXml> Sources = new List<TraceEventSourceXml>();
    }

    public class TraceEventSourceXml
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public bool Enabled;
        [XmlElement("EventType")] public TraceEventTypeXml[] EventTypes = new TraceEventTypeXml[0];
        [XmlElement] public TextFilterListXml Whitelist = new TextFilterListXml();
        [XmlElement] public TextFilterListXml Blacklist = new TextFilterListXml();
    }
}
