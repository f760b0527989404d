/*
 * Defines the four fixed totalizer definitions, exposed read-only through AvailableTotals.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    public static class Totals
    {
        public static IList<TotalDefinition> AvailableTotals
        {
            get { return m_Totals; }
        }

        #region Constant Lists ("PRIVATE" Fields)

        /// <summary>
        /// Each entry gives a total type, its flow column and then two columns named for the
        /// positive and negative direction; volume, norm volume and mass follow one naming pattern,
        /// while thermal pairs ThermalFlow with HeatPos and HeatNeg.
        /// </summary>
        private static readonly IList<TotalDefinition> m_Totals = new ReadOnlyCollection<TotalDefinition>(new[]
            {
                new TotalDefinition(ETotalType.TotalVolume, ELoggerCol.VolumeFlow, ELoggerCol.VolumePos, ELoggerCol.VolumeNeg),
                new TotalDefinition(ETotalType.TotalNormVolume, ELoggerCol.NormVolumeFlow, ELoggerCol.NormVolumePos, ELoggerCol.NormVolumeNeg),
                new TotalDefinition(ETotalType.TotalMass, ELoggerCol.MassFlow, ELoggerCol.MassPos, ELoggerCol.MassNeg),
                new TotalDefinition(ETotalType.TotalThermal, ELoggerCol.ThermalFlow, ELoggerCol.HeatPos, ELoggerCol.HeatNeg)
            });

        #endregion
    }
}
