/*
 * Wraps a sequence of difference entries as an IDifferencesTable, storing and returning the given
 * reference as is. Later changes to the source, or re-evaluation of a lazy sequence, therefore
 * show through.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView.ViewModels.Common
{
    public class AggregatedDifferencesTable : IDifferencesTable
    {
        private readonly IEnumerable<IDifferenceEntry> m_DifferenceEntries;

        public AggregatedDifferencesTable(
            IEnumerable<IDifferenceEntry> differenceEntries)
        {
            m_DifferenceEntries = differenceEntries;
        }

        public IEnumerable<IDifferenceEntry> Differences
        {
            get
            {
                return m_DifferenceEntries;
            }
        }
    }
}
