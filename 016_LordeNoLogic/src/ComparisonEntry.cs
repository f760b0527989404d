namespace LordeNo.Logic
{
    using System;
    using System.Linq;

    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    /// <summary>
    /// Common part of a comparison row: the container it sits in, the item name, and one
    /// difference flag per compared configuration.
    /// </summary>
    public abstract class ComparisonEntry : IComparisonEntry
    {
        private readonly Func<string> m_LocalizedItemNameFunc;

        protected ComparisonEntry(ComparisonEntryType comparisonType,
                                  IEditState container,
                                  Func<string> localizedItemNameFunc,
                                  string sourceName,
                                  bool[] compareSetDifferences)
        {
            this.ComparisonType = comparisonType;
            this.Container = container;
            m_LocalizedItemNameFunc = localizedItemNameFunc;
            this.SourceName = sourceName;
            this.CompareSetDifferences = compareSetDifferences;
        }

        public IEditState Container { get; private set; }

        public bool HasDifferences
        {
            get { return this.CompareSetDifferences.Any(d => d); }
        }

        public string ItemName
        {
            get { return m_LocalizedItemNameFunc(); }
        }

        public string SourceName { get; private set; }

        public ComparisonEntryType ComparisonType { get; private set; }

        public bool[] CompareSetDifferences { get; private set; }

        /// <summary>
        /// Sets the flags anew from the match's current differences of this item and tells whether
        /// any is left.
        /// </summary>
        public bool Update(IItemMatch<IMatchableTransmitterValue> match)
        {
            for (int i = 0; i < this.CompareSetDifferences.Length; i++)
            {
                this.CompareSetDifferences[i] = false;
            }

            foreach (IDifference difference in match.Differences)
            {
                this.CompareSetDifferences[difference.MatchIndex] = true;
            }

            return this.HasDifferences;
        }

        /// <summary>
        /// The entry of a proxy item as the entry of its facade's container, keeping the proxy's
        /// source name.
        /// </summary>
        public static IComparisonEntry Translate(IEditState container, IComparisonEntry proxyEntry)
        {
            return Translate(container, proxyEntry.SourceName, proxyEntry);
        }

        public static IComparisonEntry Translate(IEditState container, string sourceName, IComparisonEntry proxyEntry)
        {
            var valueEntry = proxyEntry as IValueComparisonEntry;
            if (valueEntry != null)
            {
                return ValueComparisonEntry.Translate(container, sourceName, valueEntry);
            }

            return ContainerComparisonEntry.Translate(container, sourceName, (IContainerComparisonEntry)proxyEntry);
        }
    }
}
