namespace LordeNo.Logic
{
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Localization;

    /// <summary>
    /// Proxy for low cut a calculation
    /// </summary>
    public class CalculationLowCutProxy : TransmitterItemContainerBase
    {
        private readonly CalculationProxy m_CalculationProxy;
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly TransmitterValue m_PositiveValues;
        private readonly TransmitterValue m_NegativeValues;

        /// <summary>
        /// Constructor, initializes the proxy
        /// </summary>
        /// <param name="container">The containing calculation proxy</param>
        /// <param name="nameLocalizationInfo">The name localization information</param>
        /// <param name="calculationSource">The associated source calculation</param>
        /// <param name="unitSelector">The unit selector</param>
        public CalculationLowCutProxy(CalculationProxy container, LocalizationInfo nameLocalizationInfo,
            ICalculation calculationSource, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            // Kept so the unit callback can ask the containing calculation for its current measure
            // and channel id.
            m_CalculationProxy = container;
            m_UnitSelector = unitSelector;
             
            // Unlike the high clip, these limits bind straight to the source values, and no rule
            // makes either one irrelevant.
            m_PositiveValues = new TransmitterValue(
                this,
                Localization.CalculationLowCutPositiveValues,
                calculationSource.LowCutPositiveValues,
                GetMeasureUnit,
                false);

            m_NegativeValues = new TransmitterValue(
                this,
                Localization.CalculationLowCutNegativeValues,
                calculationSource.LowCutNegativeValues,
                GetMeasureUnit,
                false);

            this.AddItem(m_PositiveValues);
            this.AddItem(m_NegativeValues);
        }

		/// <summary>
        /// Gets the positive values of this calculation low cut
        /// </summary>
        public TransmitterValue PositiveValues
        {
            get { return m_PositiveValues; }
        }

		/// <summary>
        /// Gets the negative values of this calculation low cut
        /// </summary>
        public TransmitterValue NegativeValues
        {
            get { return m_NegativeValues; }
        }

        /// <summary>
        /// Same unit lookup as the high clip and the scaling offset, so all limits are shown in the
        /// measure's unit.
        /// </summary>
        private IUnit GetMeasureUnit()
        {
            return Helpers.GetMeasureUnit(m_CalculationProxy.GetMeasure(), m_CalculationProxy.GetChannelId(), m_UnitSelector);
        }
    }
}
