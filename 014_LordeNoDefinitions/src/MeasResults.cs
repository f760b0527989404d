using System.Collections.Generic;
using System.Collections.ObjectModel;

using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    public static class MeasResults
    {
        #region PUBLIC

        /// <summary>
        /// Returns the GPPId corresponding to the given EPrimaryResultId
        /// </summary>
        public static GPP GetGPPIdFromPrimaryMeasResult(EPrimaryResultId id)
        {
            // The conversion goes through the logger column, so a primary result without a logger
            // column mapping only works as well as both ColConversions lookups allow.
            ELoggerCol loggerCol = ColConversions.GetLoggerColFromPrimaryMeasureResult(id);
            return ColConversions.GetGPPIdFromLoggerCol(loggerCol);
        }

        /// <summary>
        /// Gets a list of all primary measurement results ordered with most important ones on the top. This is usefull for GUIs.
        /// </summary>
        public static IList<EPrimaryResultId> PrimaryMeasResultsImportantFirst
        {
            get
            {
                return m_PrimaryMeasResultsImportantFirst;
            }
        }

        #endregion

        #region PRIVATE

        /// <summary>
        /// This log source is declared here but no method in this class uses it.
        /// </summary>
        private static readonly Source s_Log = new Source("Definitions.MeasResults");

        // the most important measurement results ordered in an importance list with the most important one being first
        private static readonly IList<EPrimaryResultId> m_PrimaryMeasResultsImportantFirst = new ReadOnlyCollection<EPrimaryResultId>(new[]
        {
            EPrimaryResultId.MassFlow,
            EPrimaryResultId.Temperature,
            EPrimaryResultId.VolumeFlow,
            EPrimaryResultId.Density,
            EPrimaryResultId.Energy,
            EPrimaryResultId.Pressure,
            EPrimaryResultId.Power,
            EPrimaryResultId.FlowVelocity,
            EPrimaryResultId.CompTotalErrorDueToBondilek,
        });

        #endregion
    }
}
