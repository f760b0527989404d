using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    /// <summary>
    /// Static lookup of the logger columns that belong to each totalizer type.
    /// </summary>
    public static class Totals
    {
        public static IList<TotalDefinition> AvailableTotals
        {
            get { return m_Totals; }
        }

        #region Constant Lists ("PRIVATE" Fields)

        /// <summary>
        /// Each entry has one column for its type followed by two further columns, and the four
        /// types use disjoint columns. The list is read-only.
        /// </summary>
        private static readonly IList<TotalDefinition> m_Totals = new ReadOnlyCollection<TotalDefinition>(new[]
            {
                new TotalDefinition(ETotalType.Generic, ELoggerCol.COL_30, ELoggerCol.COL_10, ELoggerCol.COL_11),
                new TotalDefinition(ETotalType.Positive, ELoggerCol.COL_69, ELoggerCol.COL_75, ELoggerCol.COL_76),
                new TotalDefinition(ETotalType.Negative, ELoggerCol.COL_70, ELoggerCol.COL_77, ELoggerCol.COL_78),
                new TotalDefinition(ETotalType.Algebraic, ELoggerCol.COL_71, ELoggerCol.COL_79, ELoggerCol.COL_80)
            });

        #endregion
    }
}
