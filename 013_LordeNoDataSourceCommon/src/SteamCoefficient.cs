/*
 * Wraps a steam-coefficient record as three curve containers built once in the constructor, plus a
 * boiling range. The boiling range is read and written straight through to the record, so the
 * container and the record share state.
 */
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models.Setup.Common;

namespace LordeNo.DataSource.Common
{
    internal class SteamCoefficient : ModelBase, ISteamCoefficient
    {
        private FluidSteamCoeffs m_SteamCoeffs;

        public SteamCoefficient(FluidSteamCoeffs coeffs, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_SteamCoeffs = coeffs;

            BoilingTemp = new CoefficientsContainer(coeffs.BoilingTemp, dataChangedHandler);
            VaporizationHeat = new CoefficientsContainer(coeffs.VaporizationHeat, dataChangedHandler);
            EnthalpyCorr = new CoefficientsContainer(coeffs.EnthalpyCorr, dataChangedHandler);
        }

        public ICoefficientsContainer BoilingTemp { get; private set; }
        public ICoefficientsContainer VaporizationHeat { get; private set; }
        public ICoefficientsContainer EnthalpyCorr { get; private set; }

        /// <summary>
        /// Stored as double but exposed as float: reads narrow the value, and writes widen it again
        /// through `SetValue`.
        /// </summary>
        public float BoilingRange
        {
            get { return (float)m_SteamCoeffs.BoilingRange; }
            set { SetValue<double>(ref m_SteamCoeffs.BoilingRange, value); }
        }
    }
}
