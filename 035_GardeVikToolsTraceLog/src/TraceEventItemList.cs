using System.Collections;
using System.Collections.Generic;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// The sources or processes seen so far, by name. Each entry's changes are passed on as changes
    /// of the list.
    /// </summary>
    internal abstract class TraceEventItemList<T> : ModificationManager, IEnumerable<T> where T : ModificationManager
    {
        private readonly Dictionary<string, T> m_Items = new Dictionary<string, T>();
        private bool m_AddOnTheFly;

        /// <summary>
        /// While set, the indexer keeps the entries it makes for unknown names.
        /// </summary>
        public bool AddOnTheFly
        {
            get { return m_AddOnTheFly; }
            set { m_AddOnTheFly = value; }
        }

        /// <summary>
        /// Never null: an unknown name gets a new entry with default settings, which is kept only
        /// while AddOnTheFly is set, without notification.
        /// </summary>
        public T this[string name]
        {
            get
            {
                lock (m_Items)
                {
                    T item;
                    if (!m_Items.TryGetValue(name, out item))
                    {
                        item = CreateItem(name);
                        if (m_AddOnTheFly)
                        {
                            Add(name, item);
                        }
                    }
                    return item;
                }
            }
        }

        /// <summary>
        /// Adds an entry for a new name and notifies; a known name changes nothing.
        /// </summary>
        public void Register(string name)
        {
            lock (m_Items)
            {
                if (m_Items.ContainsKey(name))
                {
                    return;
                }
                Add(name, CreateItem(name));
            }
            HandleModification();
        }

        /// <summary>
        /// Empties the list without notification.
        /// </summary>
        public void Clear()
        {
            lock (m_Items)
            {
                m_Items.Clear();
            }
        }

        public void TriggerNotifaction()
        {
            HandleModification();
        }

        protected abstract T CreateItem(string name);

        protected void Add(string name, T item)
        {
            lock (m_Items)
            {
                item.AfterModified += Child_AfterModified;
                m_Items[name] = item;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (m_Items)
            {
                return new List<T>(m_Items.Values).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
