/*
 * Compares one reference container against a set of compare containers and keeps the result as a
 * tree of matches. Each value and child container of the reference is keyed by its CompareId and
 * gets a ValueMatch or a nested ContainerMatch. That match holds the item with the same id from
 * each compare container. Items that exist only on the compare side are stored as missing
 * differences, one slot per compare index. The notification methods keep these dictionaries
 * current after construction and act only when the sender is the bound reference. A container
 * differs while its local difference count plus its count of differing child matches is non-zero.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Logic.Contracts;
using System.Collections.Generic;
using System.Linq;


namespace LordeNo.Logic.MatchEngine
{
    /// <summary>
    /// V is a reference type that is itself matchable. Every per-item array here is sized by
    /// m_CompareSetLength, so slot i refers to CompareSet[i].
    /// </summary>
    internal class ContainerMatch<V>: ItemMatch<V>, IContainerMatch<V>
        where V: class, IMatchableValue<V>
    {
        public ContainerMatch(ContainerMatch<V> container, IMatchableContainer<V> reference, IEnumerable<IMatchableContainer<V>> compareSet)
            : base(container, reference)
        {
            Reference = reference;
            // The compare set is copied into an array once and its length is fixed in
            // m_CompareSetLength. Entries may be null, and every loop below skips null entries.
            CompareSet = compareSet.ToArray();
            m_CompareSetLength = CompareSet.Length;
            m_ChildDifferenceCount = 0;
            m_LocalDifferenceCount = 0;
            m_MatchDifferences = new IContainerDifference<V>[m_CompareSetLength];
            m_ValueMatches = new Dictionary<string, ValueMatch<V>>();
            m_ValueDifferences = new Dictionary<string, IContainerDifference<V>[]>();
            m_ChildContainerMatches = new Dictionary<string, ContainerMatch<V>>();
            m_ChildContainerDifferences = new Dictionary<string, IContainerDifference<V>[]>();
            Reference.Bind(this);
            // The helpers add into these two locals, and the total is applied once by
            // UpdateLocalDifferences. As a result, DifferencesChanged is raised at most once for
            // the whole construction.
            bool differencesDetected = false;
            int differenceCount = 0;
            CheckCompareSet(ref differencesDetected, ref differenceCount);
            CreateValueMatches(ref differencesDetected, ref differenceCount);
            // Values are matched before child containers. Each nested ContainerMatch builds its
            // own subtree in its constructor, so the whole tree is built recursively here.
            CreateChildContainerMatches(ref differencesDetected, ref differenceCount);
            UpdateLocalDifferences(differenceCount, differencesDetected);
        }


        /// <summary>
        /// Disposes every owned value match and child container match, which recurses through the
        /// subtree. It then nulls the collections before passing on to the base.
        /// </summary>
        protected override void Destruct()
        {
            Reference = null;
            CompareSet = null;
            m_MatchDifferences = null;
            foreach(ValueMatch<V> aMatch in m_ValueMatches.Values) {
                aMatch.Dispose();
            }
            m_ValueMatches = null;
            m_ValueDifferences = null;
            foreach(ContainerMatch<V> aMatch in m_ChildContainerMatches.Values) {
                aMatch.Dispose();
            }
            m_ChildContainerMatches = null;
            m_ChildContainerDifferences = null;
            base.Destruct();
        }


        /// <summary>
        /// Lazily yields, in this order: this container's own differences, missing values, missing
        /// child containers, then all differences of the value matches and child container matches.
        /// The result therefore covers the whole subtree. Null slots of the per-index arrays are
        /// filtered out. The iterator runs over the live dictionaries, so changing them during
        /// enumeration makes the Dictionary enumerator throw.
        /// </summary>
        public override IEnumerable<IDifference> Differences
        {
            get
            {
                // get all difference(s) of this item
                foreach(IContainerDifference<V> aDifference in m_MatchDifferences.Where(d => null != d)) {
                    yield return aDifference;
                }
                // get all missing value item/s of this item
                foreach(IContainerDifference<V>[] aDifferences in m_ValueDifferences.Values) {
                    foreach(IContainerDifference<V> aDifference in aDifferences.Where(d => null != d)) {
                        yield return aDifference;
                    }
                }
                // get all missing children item/s of this item
                foreach(IContainerDifference<V>[] aDifferences in m_ChildContainerDifferences.Values) {
                    foreach(IContainerDifference<V> aDifference in aDifferences.Where(d => null != d)) {
                        yield return aDifference;
                    }
                }
                // get all differences of the value item/s of this item
                foreach(ValueMatch<V> aMatch in m_ValueMatches.Values) {
                    foreach(IDifference aDifference in aMatch.Differences) {
                        yield return aDifference;
                    }
                }
                // get all differences of the direct children item/s of this item
                foreach(ContainerMatch<V> aMatch in m_ChildContainerMatches.Values) {
                    foreach(IDifference aDifference in aMatch.Differences) {
                        yield return aDifference;
                    }
                }
            }
        }


        public IMatchableContainer<V> Reference
        {
            get;
            private set;
        }


        public IMatchableContainer<V>[] CompareSet
        {
            get;
            private set;
        }


        /// <summary>
        /// Returns the live dictionary value collection, not a snapshot.
        /// </summary>
        public IEnumerable<IValueMatch<V>> ValueMatches
        {
            get { return m_ValueMatches.Values; }
        }


        public IEnumerable<IContainerMatch<V>> ChildContainerMatches
        {
            get { return m_ChildContainerMatches.Values; }
        }


        /// <summary>
        /// Rebuilds after the reference container is emptied. All value and child matches are
        /// disposed, and since no reference items remain, every item in the compare containers is
        /// then recorded as missing. For example, with two compare containers that each hold value
        /// 'a', two missing-value differences are added for 'a'.
        /// </summary>
        public void Cleared(IMatchableContainer<V> container)
        {
            // no update necessary if this container does not match with container
            if(!object.ReferenceEquals(Reference, container))
            {
                return;
            }
            bool differencesDetected = false;
            int differenceCount = 0;
            // dispose all current value matches
            ClearItems(ref differencesDetected, ref differenceCount, m_ValueMatches);
            // ClearItems has already lowered differenceCount by one for each differing match it
            // disposed. The missing differences found here raise it again.
            HandleMissingItems(ref differencesDetected, ref differenceCount, m_ValueMatches, m_ValueDifferences,
                c => c.Values, (i, c, m) => new MissingValueDifference<V>(i, c, m)
                );
            // dispose all current child container matches
            ClearItems(ref differencesDetected, ref differenceCount, m_ChildContainerMatches);
            HandleMissingItems(ref differencesDetected, ref differenceCount, m_ChildContainerMatches, m_ChildContainerDifferences,
                c => c.ChildContainers, (i, c, m) => new MissingChildContainerDifference<V>(i, c, m)
                );
            // update local differences
            UpdateLocalDifferences(differenceCount, differencesDetected);
        }
        /// <summary>
        /// Missing differences for the child's id are removed first, which lowers the local count.
        /// Only then is a new ContainerMatch built against the current compare set.
        /// </summary>
        public void ChildContainerAdded(IMatchableContainer<V> container, IMatchableContainer<V> childContainer)
        {
            // no update necessary if this container does not match with container
            if (!object.ReferenceEquals(Reference, container))
            {
                return;
            }
            // remove all missing diff(s) for the added child container
            RemoveMissingItemDifferences(childContainer, m_ChildContainerDifferences);
            // create a new match for the added child container with the current compare set
            AddItemMatch(childContainer, m_ChildContainerMatches,
                (c, s) => c.GetChildContainerById(s), (m, r, cs) => new ContainerMatch<V>(m, r, cs)
                );
        }
        /// <summary>
        /// RemoveItem disposes the child's match and turns its compare-side counterparts into
        /// missing-child differences.
        /// </summary>
        public void ChildContainerRemoved(IMatchableContainer<V> container, IMatchableContainer<V> childContainer)
        {
            // no update necessary if this container does not match with container
            if (!object.ReferenceEquals(Reference, container))
            {
                return;
            }
            RemoveItem(childContainer, m_ChildContainerMatches, m_ChildContainerDifferences,
                (c, s) => c.GetChildContainerById(s), (i, c, m) => new MissingChildContainerDifference<V>(i, c, m)
                );
        }
        /// <summary>
        /// Same steps as ChildContainerAdded, applied to values: missing-value differences for the
        /// id are dropped first, then a ValueMatch is created.
        /// </summary>
        public void ValueAdded(IMatchableContainer<V> container, V value)
        {
            // no update necessary if this container does not match with container
            if (!object.ReferenceEquals(Reference, container))
            {
                return;
            }
            // remove all missing diff(s) for the added value
            RemoveMissingItemDifferences(value, m_ValueDifferences);
            // create a new match for the added value with the current compare set
            AddItemMatch(value, m_ValueMatches,
                (c, s) => c.GetValueById(s), (m, r, cs) => new ValueMatch<V>(m, r, cs)
                );
        }
        public void ValueRemoved(IMatchableContainer<V> container, V value)
        {
            // no update necessary if this container does not match with container
            if (!object.ReferenceEquals(Reference, container))
            {
                return;
            }
            RemoveItem(value, m_ValueMatches, m_ValueDifferences,
                (c, s) => c.GetValueById(s), (i, c, m) => new MissingValueDifference<V>(i, c, m)
                );
        }
        /// <summary>
        /// Receives a differing flip from a direct child match and moves the child counter by one.
        /// For example, with one differing child and no local differences the container differs.
        /// When that child reports false, the sum drops to 0 and the container stops differing.
        /// Each true must be balanced by a false, as RemoveItem does before disposing a differing
        /// match.
        /// </summary>
        public void ChildDifferingChanged(ItemMatch<V> value, bool newDiffering)
        {
            if (newDiffering) {
                ++m_ChildDifferenceCount;
            } else {
                --m_ChildDifferenceCount;
            }
            UpdateDiffering(0 != (m_ChildDifferenceCount + m_LocalDifferenceCount));
        }


        private static void CheckCompareSet(ref bool differencesDetected, ref int differenceCount)
        {
        }
        /// <summary>
        /// Builds one ValueMatch per reference value. It then records compare-side values whose id
        /// has no match as missing-value differences.
        /// </summary>
        private void CreateValueMatches(ref bool differencesDetected, ref int differenceCount)
        {
            // create value match objects
            CreateItemMatches(m_ValueMatches,
                () => Reference.Values, (c, id) => c.GetValueById(id), (m, r, cs) => new ValueMatch<V>(m, r, cs)
                );
            HandleMissingItems(ref differencesDetected, ref differenceCount, m_ValueMatches, m_ValueDifferences,
                c => c.Values, (i, c, m) => new MissingValueDifference<V>(i, c, m)
                );
        }
        private void CreateChildContainerMatches(ref bool differencesDetected, ref int differenceCount)
        {
            // create child container match objects
            CreateItemMatches(m_ChildContainerMatches,
                () => Reference.ChildContainers, (c, id) => c.GetChildContainerById(id), (m, r, cs) => new ContainerMatch<V>(m, r, cs)
                );
            HandleMissingItems(ref differencesDetected, ref differenceCount, m_ChildContainerMatches, m_ChildContainerDifferences,
                c => c.ChildContainers, (i, c, m) => new MissingChildContainerDifference<V>(i, c, m)
                );
        }
        /// <summary>
        /// getItems is a callback, so the reference's items are read at call time. AddItemMatch
        /// handles duplicates, so only the first item per CompareId gets a match.
        /// </summary>
        private void CreateItemMatches<I, M>(Dictionary<string, M> itemMatches, System.Func<IEnumerable<I>> getItems,
            System.Func<IMatchableContainer<V>, string, I> getItemById, System.Func<ContainerMatch<V>, I, I[], M> createMatch
            )
            where I : IMatchableItem<V>
        {
            foreach (I aItem in getItems())
            {
                AddItemMatch(aItem, itemMatches, getItemById, createMatch);
            }
        }
        private void AddItemMatch<I, M>(I item, Dictionary<string, M> itemMatches,
            System.Func<IMatchableContainer<V>, string, I> getItemById, System.Func<ContainerMatch<V>, I, I[], M> createMatch
            )
            where I : IMatchableItem<V>
        {
            string itemId = item.CompareId;
            // no match for already matched object identifier/s
            if (itemMatches.Keys.Contains(itemId)) {
                s_Log.LogWarning(string.Format("AddItemMatch - Container '{0}': Multiple items with identifier '{1}' found.", ((IMatchableItem<V>)Reference).CompareId, itemId));
                return;
            }
            // Slot index holds the same-id item from CompareSet[index]. It stays null when that
            // compare container is null or the lookup returns nothing.
            I[] compareItems = new I[m_CompareSetLength];
            // find corresponding object for all compare container/s
            for (int index = 0; index < m_CompareSetLength; ++index)
            {
                IMatchableContainer<V> compare = CompareSet[index];
                if (null != compare)
                {
                    // search for object with identifier
                    compareItems[index] = getItemById(compare, itemId);
                }
            }
            // The new match receives this container as parent, the reference item and the aligned
            // compare items.
            itemMatches.Add(itemId, createMatch(this, item, compareItems));
        }
        /// <summary>
        /// Scans each non-null compare container for items whose id has no match on the reference
        /// side. Each such id gets one array of compare-set length in itemDifferences. Slot index
        /// receives a difference built from the index, the reference container and the compare
        /// item. Each new difference adds one to differenceCount.
        /// </summary>
        private void HandleMissingItems<I, M>(ref bool differencesDetected, ref int differenceCount,
            Dictionary<string, M> itemMatches, Dictionary<string, IContainerDifference<V>[]> itemDifferences,
            System.Func<IMatchableContainer<V>, IEnumerable<I>> getItems, 
            System.Func<int, IMatchableContainer<V>, I, IContainerDifference<V>> createDifference
            )
            where I : IMatchableItem<V>
        {
            for (int index = 0; index < m_CompareSetLength; ++index)
            {
                IMatchableContainer<V> compare = CompareSet[index];
                if (null != compare)
                {
                    foreach (I item in getItems(compare))
                    {
                        string itemId = item.CompareId;
                        if (!itemMatches.Keys.Contains(itemId))
                        {
                            IContainerDifference<V>[] differences;
                            // An existing array is reused, so missing entries from several compare
                            // containers gather under one id.
                            if (itemDifferences.Keys.Contains(itemId))
                            {// already know that the item is missing
                                differences = itemDifferences[itemId];
                            }
                            else
                            {
                                differences = new IContainerDifference<V>[m_CompareSetLength];
                                itemDifferences.Add(itemId, differences);
                            }
                            IContainerDifference<V> difference = differences[index];
                            // A filled slot means the same id occurs twice in one compare
                            // container. Only the first occurrence is recorded and the duplicate
                            // is only logged.
                            if (null != difference) {
                                s_Log.LogWarning(string.Format("HandleMissingItems - Container '{0}': Multiple missing items with identifier '{1}' found for compare index {2}.", ((IMatchableItem<V>)Reference).CompareId, itemId, index));
                            } else {
                                // create missing difference for all missing items
                                differences[index] = createDifference(index, Reference, item);
                                ++differenceCount;
                                differencesDetected = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes the match for a reference item that went away. Each compare-side counterpart
        /// becomes a missing difference.
        /// </summary>
        private void RemoveItem<I, M>(I item, Dictionary<string, M> itemMatches, Dictionary<string, IContainerDifference<V>[]> itemDifferences,
            System.Func<IMatchableContainer<V>, string, I> getItemById, System.Func<int, IMatchableContainer<V>, I, IContainerDifference<V>> createDifference
            )
            where I : IMatchableItem<V>
            where M : ItemMatch<V>
        {
            string itemId = item.CompareId;
            if (!itemMatches.Keys.Contains(itemId))
            {
                s_Log.LogWarning(string.Format("RemoveItem - Container '{0}' does not contain an item with identifier '{1}'.", ((IMatchableItem<V>)Reference).CompareId, itemId));
                return;
            }
            M match = itemMatches[itemId];
            itemMatches.Remove(itemId);
            // A differing match had added one to m_ChildDifferenceCount. That one is taken back
            // here, before disposing, so the counter stays balanced.
            if(match.Differing) {
                ChildDifferingChanged(match, false);
            }
            match.Dispose();
            IContainerDifference<V>[] differences = new IContainerDifference<V>[m_CompareSetLength];
            int differenceCount = 0;
            bool anyMissingItem = false;
            // Counterparts are looked up again in the compare containers rather than taken from
            // the disposed match. Example: with three compare containers where only indices 0 and
            // 2 hold the id, slots 0 and 2 are filled and differenceCount becomes 2.
            for (int index = 0; index < m_CompareSetLength; ++index)
            {
                IMatchableContainer<V> compare = CompareSet[index];
                if (null != compare)
                {
                    I missingItem = getItemById(compare, itemId);
                    if (null != missingItem)
                    {
                        // create missing difference for all missing items
                        differences[index] = createDifference(index, Reference, missingItem);
                        ++differenceCount;
                        anyMissingItem = true;
                    }
                }
            }
            // missing items in any compare set container
            if (anyMissingItem)
            {
                itemDifferences.Add(itemId, differences);
            }
            // DifferencesChanged is raised even when no counterpart existed, because the removed
            // match's differences are no longer part of the tree.
            UpdateLocalDifferences(differenceCount, true);
        }
        private void RemoveMissingItemDifferences<I>(I item, Dictionary<string, IContainerDifference<V>[]> itemDifferences)
            where I : IMatchableItem<V>
        {
            string itemId = item.CompareId;
            if (!itemDifferences.Keys.Contains(itemId))
            { // the item was not missing in the compare list
                return;
            }
            // The local count drops by the number of non-null slots. For an id missing at compare
            // indices 0 and 2 out of three, the change is -2.
            int differenceCount = -itemDifferences[itemId].Count(d => null != d);
            itemDifferences.Remove(itemId);
            UpdateLocalDifferences(differenceCount, true);
        }
        /// <summary>
        /// Disposes every match in the dictionary and empties it. For each differing match it sets
        /// differencesDetected and lowers differenceCount by one, so the caller's later
        /// UpdateLocalDifferences applies the drop.
        /// </summary>
        private static void ClearItems<M>(ref bool differencesDetected, ref int differenceCount, Dictionary<string, M> itemMatches)
            where M : ItemMatch<V>
        {
            foreach (M aMatch in itemMatches.Values)
            {
                if (aMatch.Differing)
                {
                    differencesDetected = true;
                    --differenceCount;
                }
                aMatch.Dispose();
            }
            itemMatches.Clear();
        }
        /// <summary>
        /// Applies a signed change to the local count and raises DifferencesChanged only when
        /// something was detected. It then recomputes Differing from the sum of the local and child
        /// counts; a sum of zero means not differing.
        /// </summary>
        private void UpdateLocalDifferences(int differenceCount, bool differencesDetected)
        {
            if (differencesDetected)
            {
                DifferencesChanged();
            }
            m_LocalDifferenceCount += differenceCount;
            UpdateDiffering(0 != (m_ChildDifferenceCount + m_LocalDifferenceCount));
        }


        private static readonly Source s_Log = new Source("Logic.MatchEngine.ContainerMatch");
        private IContainerDifference<V>[] m_MatchDifferences;
        /// <summary>
        /// Keyed by the reference value's CompareId. Keys are unique, so a repeated id is matched
        /// only once.
        /// </summary>
        private Dictionary<string, ValueMatch<V>> m_ValueMatches;
        private Dictionary<string, ContainerMatch<V>> m_ChildContainerMatches;
        /// <summary>
        /// Maps each CompareId of a value missing from the reference to one slot per compare index.
        /// A slot is null where no missing difference was recorded for that compare container.
        /// </summary>
        private Dictionary<string, IContainerDifference<V>[]> m_ValueDifferences;
        private Dictionary<string, IContainerDifference<V>[]> m_ChildContainerDifferences;
        /// <summary>
        /// Number of direct child matches currently reporting differing. Changed only through
        /// ChildDifferingChanged.
        /// </summary>
        private int m_ChildDifferenceCount;
        /// <summary>
        /// Running local difference count, changed only through UpdateLocalDifferences.
        /// </summary>
        private int m_LocalDifferenceCount;
        /// <summary>
        /// Sizes every per-index array so that slot i always matches CompareSet[i].
        /// </summary>
        private readonly int m_CompareSetLength;
    }
}
