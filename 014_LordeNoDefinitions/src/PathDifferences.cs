using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    /// <summary>
    /// Static lookup of which logger column holds each derived path difference and from which
    /// measured column it is computed.
    /// </summary>
    public static class PathDifferences
    {
        public static IList<SPathDifferenceDefinition> AvailablePathDifferences
        {
            get { return m_PathDiffs; }
        }

        #region Constant Lists ("PRIVATE" Fields)

        /// <summary>
        /// Each entry pairs a measured column with the column holding one derived difference of it.
        /// Columns 4 and 22 carry Relative, Mean and Absolute entries, while the other six source
        /// columns carry only Mean and Absolute. The array is wrapped in a ReadOnlyCollection, so
        /// callers cannot add or remove entries through AvailablePathDifferences.
        /// </summary>
        private static readonly IList<SPathDifferenceDefinition> m_PathDiffs = new ReadOnlyCollection<SPathDifferenceDefinition>(new []
            {
                new SPathDifferenceDefinition(EPathDifferenceType.Relative, ELoggerCol.COL_4, ELoggerCol.COL_37),  
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_4, ELoggerCol.COL_43), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_4, ELoggerCol.COL_44), 

                new SPathDifferenceDefinition(EPathDifferenceType.Relative, ELoggerCol.COL_22, ELoggerCol.COL_38), 
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_22, ELoggerCol.COL_45), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_22, ELoggerCol.COL_46), 
                
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_26, ELoggerCol.COL_49), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_26, ELoggerCol.COL_39), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_27, ELoggerCol.COL_50),
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_27, ELoggerCol.COL_40), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_32, ELoggerCol.COL_51), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_32, ELoggerCol.COL_41), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_31, ELoggerCol.COL_52), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_31, ELoggerCol.COL_42), 
                
                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_35, ELoggerCol.COL_53), 
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_35, ELoggerCol.COL_47), 

                new SPathDifferenceDefinition(EPathDifferenceType.Mean,     ELoggerCol.COL_34, ELoggerCol.COL_54),
                new SPathDifferenceDefinition(EPathDifferenceType.Absolute, ELoggerCol.COL_34, ELoggerCol.COL_48) 
            });

        #endregion
    }
}
