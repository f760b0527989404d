/*
 * Tracks how one reference value differs from each entry of a fixed comparison set, with one
 * difference slot per entry. The constructor copies the set, binds itself to the reference and
 * evaluates once. After that, ValueChanged runs Evaluate again whenever the reference reports a
 * change. Each run refreshes the slots and then reports through the ItemMatch base.
 */
using System.Collections.Generic;
using System.Linq;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {
    internal class ValueMatch<V>
        : ItemMatch<V>
        , IValueMatch<V>
        where V : class,IMatchableValue<V> {

        /// <summary>
        /// Runs parallel to CompareSet. Slot i holds the difference for CompareSet[i], or null when
        /// that entry matches or is null.
        /// </summary>
        private readonly ValueDifference<V>[] m_Differences;

        public ValueMatch(
            ContainerMatch<V> container,
            V reference,
            IEnumerable<V> compareSet)
            : base(container, reference) {
            Reference = reference;
            // ToArray takes a snapshot, so later changes to the sequence passed in are not seen.
            CompareSet = compareSet.ToArray();
            m_Differences = new ValueDifference<V>[CompareSet.Length];
            Reference.Bind(this);
            // nothing will change, BUT
            // we still evaluate initially to show differences
            Evaluate();
        }

        public override IEnumerable<IDifference> Differences {
            get {
                // The filter is lazy, so each enumeration shows the slots as they stand at that
                // moment.
                return m_Differences.Where(d => null != d);
            }
        }

        public void ValueChanged(V value) {
            if (!object.ReferenceEquals(value, Reference)) {
                // only register for our reference
                return;
            }
            Evaluate();
        }

        public V Reference { get; private set; }

        public V[] CompareSet { get; private set; }

        private void Evaluate() {
            // changed ends true when any entry differs now, not only when something changed since
            // the last run. For example, with entries that are equal and different in that order,
            // it is true and only slot 1 is filled.
            bool changed = false;
            for (int i = 0; i < CompareSet.Length; ++i) {
                var compare = CompareSet[i];
                if (null == compare) {
                    // just skip
                    continue;
                }
                var difference = Reference.DiffersTo(compare);
                if (difference != DifferenceType.Nothing) {
                    // obviously changed
                    changed = true;
                    // An existing ValueContentDifference in the slot is kept. Since CompareSet
                    // never changes, it still refers to the same compare instance.
                    if (IsNewDifference(DifferenceType.DifferentValue, i)) {
                        m_Differences[i] = new ValueContentDifference<V>(
                            i,
                            Reference,
                            compare);
                    }
                    continue;
                }
                if (null != m_Differences[i]) {
                    // probably it used to differ
                    m_Differences[i] = null;
                }
            }
            // obviously we need to notify if any differences were
            // previously registered for removal
            DifferencesChanged();
            UpdateDiffering(changed);
        }

        private bool IsNewDifference(
            DifferenceType differenceType,
            int index) {
            var diff = m_Differences[index];
            if (null == diff) {
                return true;
            }
            return diff.DifferenceType != differenceType;
        }

    }

}
