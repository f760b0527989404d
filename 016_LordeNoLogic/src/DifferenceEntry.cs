/*
 * One row of a differences table. It holds the reference item, an indent level and one comparison
 * value per compare slot, which DifferencesTable appends in slot order.
 */
namespace LordeNo.Logic
{
    using System.Collections.Generic;

    using LordeNo.Contracts.Logic;

    public class DifferenceEntry : IDifferenceEntry
    {
        #region C'tor

        public DifferenceEntry(int depth, IEditState referenceItem)
        {
            this.Level = depth;
            m_ReferenceItem = referenceItem;
        }

        #endregion // C'tor

        public int Level { get; private set; }

        #region Attributes

        private readonly IEditState m_ReferenceItem;
        private readonly List<IComparisonValue> m_ComparisonValues = new List<IComparisonValue>();

        #endregion // Attributes

        #region Interface: IDifferenceEntry

        public IEditState ReferenceItem
        {
            get
            {
                return m_ReferenceItem;
            }
        }

        /// <summary>
        /// Builds a new array copy on each read, so callers cannot change the row's internal list
        /// through it.
        /// </summary>
        public IComparisonValue[] ComparisonValues
        {
            get
            {
                return m_ComparisonValues.ToArray();
            }
        }

        #endregion // Interface: IDifferenceEntry

        #region Helper: Add comparison item

        /// <summary>
        /// Internal, so only this assembly fills the row. The order of calls sets the slot order
        /// that readers of ComparisonValues see.
        /// </summary>
        internal void AddComparisonValue(IComparisonValue comparisonItem)
        {
            m_ComparisonValues.Add(comparisonItem);
        }

        #endregion // Helper: Add comparison item
    }
}
