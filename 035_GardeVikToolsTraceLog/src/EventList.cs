using System;
using System.Collections;
using System.Collections.Generic;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// Signature of the event list notifications; the event is null for Cleared and Reloaded.
    /// </summary>
    internal delegate void EventListChangedHandler(TraceEvent traceEvent);

    /// <summary>
    /// Events in the order they were added. Each change raises its notification unless
    /// notifications are suppressed; ResumeNotification(true) then raises Reloaded once.
    /// Enumerating callers lock the list.
    /// </summary>
    internal class EventList : IEnumerable<TraceEvent>
    {
        private readonly List<TraceEvent> m_Events = new List<TraceEvent>();
        private bool m_NotificationSuppressed;
        private int m_RemovedCount;

        public event EventListChangedHandler Cleared;
        public event EventListChangedHandler LastEventAdded;
        public event EventListChangedHandler FirstEventRemoved;
        public event EventListChangedHandler Reloaded;

        public int Count
        {
            get { lock (this) return m_Events.Count; }
        }

        /// <summary>
        /// How many events RemoveFirst has taken out so far.
        /// </summary>
        public int RemovedCount
        {
            get { return m_RemovedCount; }
        }

        public TraceEvent First
        {
            get { return this[0]; }
        }

        /// <summary>
        /// Null for an index outside the list.
        /// </summary>
        public TraceEvent this[int index]
        {
            get
            {
                lock (this)
                {
                    return (0 <= index && index < m_Events.Count) ? m_Events[index] : null;
                }
            }
        }

        public virtual void AddLast(TraceEvent traceEvent)
        {
            lock (this)
            {
                m_Events.Add(traceEvent);
            }
            Notify(LastEventAdded, traceEvent);
        }

        public TraceEvent RemoveFirst()
        {
            TraceEvent first;
            lock (this)
            {
                first = m_Events[0];
                m_Events.RemoveAt(0);
                m_RemovedCount++;
            }
            Notify(FirstEventRemoved, first);
            return first;
        }

        public void Clear()
        {
            lock (this)
            {
                m_Events.Clear();
            }
            Notify(Cleared, null);
        }

        /// <summary>
        /// Index of the event with this number, or -1.
        /// </summary>
        public int GetIndexFromEventNumber(int eventNumber)
        {
            lock (this)
            {
                return m_Events.FindIndex(e => e.EventNumber == eventNumber);
            }
        }

        public void SuppressNotification()
        {
            m_NotificationSuppressed = true;
        }

        public void ResumeNotification(bool notifyReloaded)
        {
            m_NotificationSuppressed = false;
            if (notifyReloaded)
            {
                Notify(Reloaded, null);
            }
        }

        protected void Notify(EventListChangedHandler handler, TraceEvent traceEvent)
        {
            if (!m_NotificationSuppressed && null != handler)
            {
                handler(traceEvent);
            }
        }

        public IEnumerator<TraceEvent> GetEnumerator()
        {
            return m_Events.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Keeps only the events that its Filter lets through; the others raise EventRejected.
    /// </summary>
    internal class FilteredEventList : EventList
    {
        public event EventListChangedHandler EventRejected;

        public Predicate<TraceEvent> Filter { get; set; }

        public override void AddLast(TraceEvent traceEvent)
        {
            if (null == Filter || Filter(traceEvent))
            {
                base.AddLast(traceEvent);
            }
            else
            {
                Notify(EventRejected, traceEvent);
            }
        }
    }
}
