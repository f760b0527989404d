namespace LordeNo.Logic
{
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Localization;

    /// <summary>
    /// Proxy for the scaling of a calculation
    /// </summary>
    public class CalculationScalingProxy : TransmitterItemContainerBase
    {
        private readonly CalculationProxy m_CalculationProxy;
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly TransmitterValue<bool> m_IsEnabled;
        private readonly TransmitterValue m_Slope;
        private readonly TransmitterValue m_Offset;

        /// <summary>
        /// Constructor, initializes the proxy
        /// </summary>
        /// <param name="container">The containing calculation proxy</param>
        /// <param name="nameLocalizationInfo">The name localization information</param>
        /// <param name="sourceCalculation">The associated source calculation</param>
        /// <param name="unitSelector">The unit selector</param>
        public CalculationScalingProxy(CalculationProxy container, LocalizationInfo nameLocalizationInfo,
            ICalculation sourceCalculation, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_CalculationProxy = container;
            m_UnitSelector = unitSelector;

            m_IsEnabled = new TransmitterValue<bool>(
                this,
                Localization.CalculationScaling,
                sourceCalculation.IsScaleValue);

            // The slope has no unit and shows three decimals; only the offset follows the
            // measure's unit.
            m_Slope = new TransmitterValue(
                this,
                Localization.CalculationScalingSlope,
                sourceCalculation.ScaleSlope,
                () => new GPPUnit(string.Empty, 1.0, 0.0, 3),
                false);

            m_Offset = new TransmitterValue(
                this,
                Localization.CalculationScalingOffset,
                sourceCalculation.ScaleOffset,
                GetMeasureUnit,
                false);

            // IsEnabled is added first, but no rule here makes the slope or offset depend on it.
            this.AddItem(m_IsEnabled);
            this.AddItem(m_Slope);
            this.AddItem(m_Offset);
        }

		/// <summary>
        /// Gets the IsEnabled flag
        /// </summary>
        public TransmitterValue<bool> IsEnabled
        {
            get { return m_IsEnabled; }
        }

		/// <summary>
        /// Gets the scaling slope
        /// </summary>
        public TransmitterValue Slope
        {
            get { return m_Slope; }
        }

		/// <summary>
        /// Gets the scaling offset
        /// </summary>
        public TransmitterValue Offset
        {
            get { return m_Offset; }
        }

        private IUnit GetMeasureUnit()
        {
            return Helpers.GetMeasureUnit(m_CalculationProxy.GetMeasure(), m_CalculationProxy.GetChannelId(), m_UnitSelector);
        }
    }
}
