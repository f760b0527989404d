/*
 * TextFilter holds a message text and an enabled flag. TextFilterList holds such filters plus its
 * own enabled flag, and reports a match when any enabled filter's text occurs in an event message.
 * Both call HandleModification only on real changes, and the list subscribes Child_AfterModified
 * to each new filter's AfterModified. CloneFrom and CreateClone copy the list from and to the
 * XML-serializable TextFilterListXml and TextFilterXml. Every access to the filter list is locked
 * on that list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GardeVik.Tools.TraceLog.TraceLogSettings
{
    /// <summary>
    /// A text looked for in event messages; shown by its text in the whitelist and blacklist
    /// boxes.
    /// </summary>
    internal class TextFilter : ModificationManager
    {
        private readonly string m_Text;
        private bool m_Enabled;

        public TextFilter(string text, bool enabled)
        {
            m_Text = text;
            m_Enabled = enabled;
        }

        public string Text
        {
            get { return m_Text; }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                // Setting the same value again raises no modification.
                if (value != m_Enabled)
                {
                    m_Enabled = value;
                    HandleModification();
                }
            }
        }

        public override string ToString()
        {
            return m_Text;
        }
    }

    /// <summary>
    /// The whitelist or blacklist of a source: an event is matched when its message contains the
    /// text of any enabled filter. New lists are disabled and empty.
    /// </summary>
    internal class TextFilterList : ModificationManager, IEnumerable<TextFilter>
    {
        private readonly List<TextFilter> m_Filters = new List<TextFilter>();
        private bool m_Enabled;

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

        /// <summary>
        /// Sets the flag without HandleModification, so no listener is told.
        /// </summary>
        public void DisableWithoutNotification()
        {
            m_Enabled = false;
        }

        /// <summary>
        /// Returns the filter with this text, adding it enabled when it is new.
        /// </summary>
        public TextFilter Register(string text)
        {
            TextFilter textFilter;
            // Lookup and add share one lock, so two callers with the same text cannot add it
            // twice; texts are compared ordinally and case-sensitively.
            lock (m_Filters)
            {
                textFilter = m_Filters.Find(f => f.Text == text);
                if (null != textFilter)
                {
                    return textFilter;
                }
                textFilter = new TextFilter(text, true);
                textFilter.AfterModified += Child_AfterModified;
                m_Filters.Add(textFilter);
            }
            // Raised outside the lock and only for a new filter; an existing filter returns early
            // without notification.
            HandleModification();
            return textFilter;
        }

        public void Unregister(string text)
        {
            lock (m_Filters)
            {
                // Removes every filter with this text; the modification is raised even when none
                // matched.
                m_Filters.RemoveAll(f => f.Text == text);
            }
            HandleModification();
        }

        /// <summary>
        /// Empties the list without notification.
        /// </summary>
        public void Clear()
        {
            lock (m_Filters)
            {
                m_Filters.Clear();
            }
        }

        public bool IsMatched(TraceEvent traceEvent)
        {
            lock (m_Filters)
            {
                // A case-sensitive ordinal substring test over the enabled filters; the list's own
                // Enabled flag is not consulted here.
                return m_Filters.Exists(f => f.Enabled && traceEvent.Message.Contains(f.Text));
            }
        }

        public IEnumerator<TextFilter> GetEnumerator()
        {
            lock (m_Filters)
            {
                // Enumerates a snapshot copy, so callers iterate without holding the lock while
                // Register or Unregister run.
                return new List<TextFilter>(m_Filters).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void CloneFrom(TextFilterListXml clone)
        {
            // Notifications are suspended so the rebuild raises none per step.
            SuspendNotifications();
            Clear();
            m_Enabled = clone.Enabled;
            foreach (TextFilterXml xml in clone.Filters)
            {
                // Register adds new texts enabled, and the saved flag is then applied; for
                // duplicate texts in the XML the last entry's flag wins.
                Register(xml.Text).Enabled = xml.Enabled;
            }
            ResumeNotifications();
        }

        internal TextFilterListXml CreateClone()
        {
            TextFilterListXml clone = new TextFilterListXml();
            clone.Enabled = m_Enabled;
            // Iterates the snapshot from GetEnumerator.
            foreach (TextFilter textFilter in this)
            {
                clone.Filters.Add(new TextFilterXml { Text = textFilter.Text, Enabled = textFilter.Enabled });
            }
            return clone;
        }
    }

    public class TextFilterListXml
    {
        [XmlAttribute] public bool Enabled;
        /// <summary>
        /// Each filter is written as a repeated Text element directly under the list element, with
        /// no wrapping element.
        /// </summary>
        [XmlElement("Text")] public List<TextFilterXml> Filters = new List<TextFilterXml>();
    }

    public class TextFilterXml
    {
        [XmlAttribute] public string Text;
        [XmlAttribute] public bool Enabled;
    }
}
