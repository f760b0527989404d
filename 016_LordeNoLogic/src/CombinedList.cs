/*
 * Presents two lists as one, with the first list's items followed by the second list's items.
 * Index n maps to the first list when n is below its count, and otherwise to index n minus that
 * count in the second list. Every indexed member recomputes this split from the first list's
 * current count, so both lists stay live and changes made through either are seen at once.
 * Enumeration walks the first list and then the second through a nested enumerator that switches
 * over once the first is exhausted.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LordeNo.Logic
{
    public class CombinedList<TValue> : IList<TValue>
    {
        /// <summary>
        /// Holds positions 0 to its Count-1 of the combined view; its current count is the offset
        /// for every position that falls in the second list.
        /// </summary>
        private readonly IList<TValue> m_FirstList;
        private readonly IList<TValue> m_SecondList;

        public CombinedList(IList<TValue> firstList, IList<TValue> secondList)
        {
            m_FirstList = firstList;
            m_SecondList = secondList;
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            return new JumpingEnumerator(m_FirstList.GetEnumerator(), m_SecondList.GetEnumerator());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(TValue item)
        {
            // Appends always go to the second list, so a new item ends up last in the combined
            // order.
            m_SecondList.Add(item);
        }

        public void Clear()
        {
            m_FirstList.Clear();
            m_SecondList.Clear();
        }

        public bool Contains(TValue item)
        {
            return m_FirstList.Contains(item) || m_SecondList.Contains(item);
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            // Places the second list's items after the slots the first list fills. For example,
            // with 3 items in the first list and arrayIndex 2, the second list starts at array
            // index 5.
            m_SecondList.CopyTo(array, arrayIndex + m_FirstList.Count);
            m_FirstList.CopyTo(array, arrayIndex);
        }

        public bool Remove(TValue item)
        {
            // Short-circuits, so the second list is searched only when the first did not remove
            // the item; at most one occurrence is removed.
            bool success = m_FirstList.Remove(item) || m_SecondList.Remove(item);
            return success;
        }

        public int Count
        {
            get { return m_FirstList.Count + m_SecondList.Count; }
        }

        public bool IsReadOnly
        {
            get { return m_FirstList.IsReadOnly || m_SecondList.IsReadOnly; }
        }

        public int IndexOf(TValue item)
        {
            // Returns the first match in combined order. A hit at index 1 of the second list, with
            // 3 items in the first, yields 4; -1 comes back when neither list holds the item.
            int index = m_FirstList.IndexOf(item);
            if (index < 0)
            {
                index = m_SecondList.IndexOf(item);
                if (index >= 0)
                    index += m_FirstList.Count;
            }
            return index;
        }

        public void Insert(int index, TValue item)
        {
            int firstCount = m_FirstList.Count;
            // An index equal to the first list's count goes to the second list, so inserting there
            // puts the item at the start of the second list rather than at the end of the first.
            if (index < firstCount)
                m_FirstList.Insert(index, item);
            else
                m_SecondList.Insert(index - firstCount, item);
        }

        public void RemoveAt(int index)
        {
            int firstCount = m_FirstList.Count;
            if (index < firstCount)
                m_FirstList.RemoveAt(index);
            else
                m_SecondList.RemoveAt(index - firstCount);
        }

        public TValue this[int index]
        {
            get
            {
                int firstCount = m_FirstList.Count;
                // For example, with 3 items in the first list, index 4 reads element 1 of the
                // second list.
                return index < firstCount ? m_FirstList[index] : m_SecondList[index - firstCount];
            }
            set
            {
                int firstCount = m_FirstList.Count;
                if (index < firstCount)
                    m_FirstList[index] = value;
                else
                    m_SecondList[index - firstCount] = value;
            }
        }

        private class JumpingEnumerator : IEnumerator<TValue>
        {
            private readonly IEnumerator<TValue> m_FirstListEnumerator;
            private readonly IEnumerator<TValue> m_SecondListEnumerator;
            /// <summary>
            /// Starts true and turns false once the first enumerator reports no more items; Current
            /// uses it to choose which enumerator to read.
            /// </summary>
            private bool m_IteratorIsAtFirst = true;

            public JumpingEnumerator(IEnumerator<TValue> firstListEnumerator, IEnumerator<TValue> secondListEnumerator)
            {
                m_FirstListEnumerator = firstListEnumerator;
                m_SecondListEnumerator = secondListEnumerator;
            }

            public void Dispose()
            {
                m_FirstListEnumerator.Dispose();
                m_SecondListEnumerator.Dispose();
            }

            public bool MoveNext()
            {
                // Once the flag is false, the first enumerator is not moved again, and every later
                // call advances only the second.
                if (m_IteratorIsAtFirst && m_FirstListEnumerator.MoveNext())
                        return true;
                m_IteratorIsAtFirst = false;
                return m_SecondListEnumerator.MoveNext();
            }

            public void Reset()
            {
                // Restarting relies on both inner enumerators supporting Reset; the flag goes back
                // so the first list is walked again first.
                m_IteratorIsAtFirst = true;
                m_FirstListEnumerator.Reset();
                m_SecondListEnumerator.Reset();
            }

            public TValue Current
            {
                get { return m_IteratorIsAtFirst ? m_FirstListEnumerator.Current : m_SecondListEnumerator.Current; }
            }

            Object IEnumerator.Current
            {
                get { return Current; }
            }
        }
    }
}
