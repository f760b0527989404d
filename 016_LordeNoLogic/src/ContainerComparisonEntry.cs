/*
 * Builds the comparison row of a container for the setup comparison, either from a container match
 * or from a child container that only one compared configuration has. Each row holds one flag and
 * one container slot per compared configuration, indexed by a difference's MatchIndex. The item
 * name is read through a delegate each time it is asked for, so the row shows the container's
 * current localized name. Translate re-hosts a proxy's row under another container and keeps the
 * proxy's flag and slot arrays, while Update fills in further configurations that also have the
 * missing container.
 */
namespace LordeNo.Logic
{
    using System;
    using System.Linq;

    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    /// <summary>
    /// Comparison row of a container: the reference container plus one slot per compared
    /// configuration. A container present only in a compared configuration has no reference.
    /// </summary>
    public class ContainerComparisonEntry : ComparisonEntry, IContainerComparisonEntry
    {
        /// <summary>
        /// Fixes the entry type to Container; reference is null for a row built by
        /// FromMissingValue.
        /// </summary>
        private ContainerComparisonEntry(IEditState container,
                                         Func<string> localizedItemNameFunc,
                                         string sourceName,
                                         bool[] compareSetDifferences,
                                         IEditState reference,
                                         IEditState[] compareSet)
            : base(ComparisonEntryType.Container,
                   container,
                   localizedItemNameFunc,
                   sourceName,
                   compareSetDifferences)
        {
            this.ReferenceContainer = reference;
            this.CompareSetContainers = compareSet;
        }

        /// <summary>
        /// Only the differences of the container itself mark its slots; those of its values and
        /// child containers stay with their own entries.
        /// </summary>
        public static ContainerComparisonEntry FromMatch(IContainerMatch<IMatchableTransmitterValue> match)
        {
            IMatchableContainer<IMatchableTransmitterValue> reference = match.Reference;
            // The cast uses "as", so a compared container that is not an IEditState leaves a null
            // slot; the array keeps the compare set's order so MatchIndex addresses both arrays
            // alike.
            IEditState[] compareSetContainers = match.CompareSet.Select(c => c as IEditState).ToArray();
            // One flag per compared configuration, all false at first; for a compare set of three,
            // MatchIndex values 0 to 2 are valid.
            bool[] compareSetDifferences = new bool[compareSetContainers.Length];

            // Value, missing value and missing child container differences are skipped here, so a
            // container whose values differ can still have all flags false.
            foreach (IDifference difference in match.Differences.Where(d => d.DifferenceType == DifferenceType.Container))
            {
                compareSetDifferences[difference.MatchIndex] = true;
            }

            // Captured for the name delegate, so the name is looked up on each read of ItemName.
            IEditState referenceContainer = reference as IEditState;
            // The row sits in the reference's parent container.
            return new ContainerComparisonEntry(reference.Container as IEditState,
                                                () => referenceContainer.LocalizedName,
                                                string.Empty,
                                                compareSetDifferences,
                                                referenceContainer,
                                                compareSetContainers);
        }

        /// <summary>
        /// A child container present in one compared configuration only: no reference container,
        /// only that slot filled and flagged.
        /// </summary>
        public static ContainerComparisonEntry FromMissingValue(IMissingChildContainerDifference<IMatchableTransmitterValue> difference,
                                                                int compareSetLength)
        {
            // Example: compareSetLength 3 and MatchIndex 1 give flags false, true, false and slots
            // null, missing container, null.
            int index = difference.MatchIndex;
            IEditState missingContainer = difference.MissingChildContainer as IEditState;

            bool[] compareSetDifferences = new bool[compareSetLength];
            compareSetDifferences[index] = true;

            IEditState[] compareSetContainers = new IEditState[compareSetLength];
            compareSetContainers[index] = missingContainer;

            // The row sits in the reference container that lacks the child, and the reference slot
            // is null.
            return new ContainerComparisonEntry(difference.ReferenceContainer as IEditState,
                                                () => missingContainer.LocalizedName,
                                                string.Empty,
                                                compareSetDifferences,
                                                null,
                                                compareSetContainers);
        }

        /// <summary>
        /// The same array instances as the proxy's are handed on, so a later change to the flags or
        /// slots through either entry is seen by both.
        /// </summary>
        public static IComparisonEntry Translate(IEditState container, string sourceName, IContainerComparisonEntry proxyEntry)
        {
            return new ContainerComparisonEntry(container,
                                                () => proxyEntry.ItemName,
                                                sourceName,
                                                proxyEntry.CompareSetDifferences,
                                                proxyEntry.ReferenceContainer,
                                                proxyEntry.CompareSetContainers);
        }

        /// <summary>
        /// Fills in another configuration's missing container into this entry.
        /// </summary>
        public void Update(IMissingChildContainerDifference<IMatchableTransmitterValue> missingChildContainerDifference)
        {
            // The reference container and the existing slots stay as they are; only the slot of
            // this configuration is set and flagged.
            int index = missingChildContainerDifference.MatchIndex;
            this.CompareSetContainers[index] = missingChildContainerDifference.MissingChildContainer as IEditState;
            this.CompareSetDifferences[index] = true;
        }

        /// <summary>
        /// Null when the container exists only in a compared configuration.
        /// </summary>
        public IEditState ReferenceContainer { get; private set; }

        public IEditState[] CompareSetContainers { get; private set; }
    }
}
