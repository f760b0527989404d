/*
 * Builds value comparison entries, each holding one reference value and one slot per compare set,
 * and each slot with a difference flag. FromMatch builds an entry from a matched value,
 * FromMissingValue from a value absent in the reference, and Translate places a proxy's entry
 * under another container. Update writes a missing value into an existing entry. DifferencesTable
 * reads ReferenceValue, CompareSetValues and CompareSetDifferences to build its rows and turns
 * null slots into placeholders.
 */
namespace LordeNo.Logic
{
    using System;

    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    public class ValueComparisonEntry : ComparisonEntry, IValueComparisonEntry
    {
        /// <summary>
        /// Private, so instances come only from the static factories in this class.
        /// </summary>
        private ValueComparisonEntry(IEditState container,
                                     Func<string> localizedItemNameFunc,
                                     string sourceName,
                                     bool[] compareSetDifferences,
                                     ITransmitterValueBase reference,
                                     ITransmitterValueBase[] compareSet)
            : base(ComparisonEntryType.Value,
                   container,
                   localizedItemNameFunc,
                   sourceName,
                   compareSetDifferences)
        {
            this.ReferenceValue = reference;
            this.CompareSetValues = compareSet;
        }

        public static ValueComparisonEntry FromMatch(IValueMatch<IMatchableTransmitterValue> match)
        {
            IMatchableTransmitterValue reference = match.Reference;

            IMatchableTransmitterValue[] compareSet = match.CompareSet;
            int compareSetLength = compareSet.Length;

            // This is null when the reference's container is not an IEditState.
            IEditState container = reference.Container as IEditState;

            bool[] compareSetDifferences = new bool[compareSetLength];
            ITransmitterValueBase[] compareSetValues = new ITransmitterValueBase[compareSetLength];
            // Copies the slots into a new ITransmitterValueBase array, so the entry holds its own
            // array rather than the match's.
            for (int i = 0; i < compareSetLength; i++)
            {
                compareSetValues[i] = compareSet[i];
            }

            // Each difference sets the flag at its MatchIndex, and slots without a difference stay
            // false. Example: 3 compare items with one difference at index 1 give [false, true,
            // false].
            foreach (IDifference mismatch in match.Differences)
            {
                compareSetDifferences[mismatch.MatchIndex] = true;
            }

            return new ValueComparisonEntry(container,
                                            () => reference.LocalizedName,
                                            string.Empty,
                                            compareSetDifferences,
                                            reference,
                                            compareSetValues);
        }

        /// <summary>
        /// Builds an entry for a value present at one compare index but absent from the reference.
        /// ReferenceValue is null, and only that one slot is filled and flagged. Example: length 3
        /// and index 2 give values [null, null, missing] and flags [false, false, true]. The index
        /// must be below compareSetLength.
        /// </summary>
        public static ValueComparisonEntry FromMissingValue(IMissingValueDifference<IMatchableTransmitterValue> difference,
                                                            int compareSetLength)
        {
            int index = difference.MatchIndex;
            IMatchableTransmitterValue missingValue = difference.MissingValue;
            IEditState container = difference.ReferenceContainer as IEditState;

            bool[] compareSetDifferences = new bool[compareSetLength];
            compareSetDifferences[index] = true;

            ITransmitterValueBase[] compareSetValues = new ITransmitterValueBase[compareSetLength];
            compareSetValues[index] = missingValue;

            return new ValueComparisonEntry(container,
                                            () => missingValue.LocalizedName,
                                            string.Empty,
                                            compareSetDifferences,
                                            null,
                                            compareSetValues);
        }

        /// <summary>
        /// Places a proxy's entry under another container with a source name. The arrays and the
        /// reference value are passed on exactly as the proxy entry returns them, and the name is
        /// read from the proxy entry through the delegate.
        /// </summary>
        public static IComparisonEntry Translate(IEditState container,
                                                 string sourceName,
                                                 IValueComparisonEntry proxyEntry)
        {
            return new ValueComparisonEntry(container,
                                            () => proxyEntry.ItemName,
                                            sourceName,
                                            proxyEntry.CompareSetDifferences,
                                            proxyEntry.ReferenceValue,
                                            proxyEntry.CompareSetValues);
        }

        /// <summary>
        /// Writes a value reported missing into one slot in place and flags that slot. The index
        /// must lie within the arrays' length.
        /// </summary>
        public void Update(IMissingValueDifference<IMatchableTransmitterValue> missingValueDifference)
        {
            int index = missingValueDifference.MatchIndex;
            this.CompareSetValues[index] = missingValueDifference.MissingValue;
            this.CompareSetDifferences[index] = true;
        }

        public ITransmitterValueBase[] CompareSetValues { get; private set; }

        public ITransmitterValueBase ReferenceValue { get; private set; }
    }
}
