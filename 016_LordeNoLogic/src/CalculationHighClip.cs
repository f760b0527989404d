/*
 * Exposes a calculation's high clip settings as four editable transmitter values: a threshold and
 * a clipping mode for positive results, and the same pair for negative results. The two thresholds
 * read and write the source calculation through lambdas. They take their unit from GetMeasureUnit,
 * so the unit follows the parent calculation's measure and channel. AddRules links each clipping
 * mode to its own threshold, so the threshold's relevance depends on the mode chosen.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Localization;

    /// <summary>
    /// Proxy for high clipping a calculation
    /// </summary>
    public class CalculationHighClip : TransmitterItemContainerBase
    {
        /// <summary>
        /// Parent calculation proxy, kept so the threshold unit can be looked up from the parent
        /// channel's current measure and channel id.
        /// </summary>
        private readonly CalculationProxy m_CalculationProxy;
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// Thresholds for positive and negative results; their getters and setters go straight to
        /// the source calculation's Value, so this proxy keeps no copy of its own.
        /// </summary>
        private readonly TransmitterValue m_PositiveValues;
        private readonly TransmitterValue m_NegativeValues;

        /// <summary>
        /// Clipping modes built from the source's enum properties; AddRules reads them to decide
        /// whether the matching threshold is relevant.
        /// </summary>
        private readonly TransmitterValue<EClippingModeType> m_PositiveValuesClippingMode;
        private readonly TransmitterValue<EClippingModeType> m_NegativeValuesClippingMode;

        /// <summary>
        /// Constructor, initializes the proxy
        /// </summary>
        /// <param name="container">The containing calculation proxy</param>
        /// <param name="nameLocalizationInfo">The name localization information</param>
        /// <param name="calcSource">The associated source calculation</param>
        /// <param name="unitSelector">The unit selector</param>
        public CalculationHighClip(CalculationProxy container, LocalizationInfo nameLocalizationInfo,
            ICalculation calcSource, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_CalculationProxy = container;
            m_UnitSelector = unitSelector;

            // The as cast gives null when the source property does not implement
            // IMinMaxContainer<double>; otherwise the source supplies the limits for the entered
            // value.
            m_PositiveValues = new TransmitterValue(
                this,
                Localization.CalculationHighClipPositiveValues,
                () => calcSource.HighClipPositiveValues.Value,
                (f) => calcSource.HighClipPositiveValues.Value = f,
                GetMeasureUnit,
                calcSource.HighClipPositiveValues as IMinMaxContainer<double>,
                false);

            m_NegativeValues = new TransmitterValue(
                this,
                Localization.CalculationHighClipNegativeValues,
                () => calcSource.HighClipNegativeValues.Value,
                (f) => calcSource.HighClipNegativeValues.Value = f,
                GetMeasureUnit,
                calcSource.HighClipNegativeValues as IMinMaxContainer<double>,
                false);

            m_PositiveValuesClippingMode = new TransmitterValue<EClippingModeType>(
                this,
                Localization.CalculationHighClipPositiveValuesClippingMode,
                calcSource.HighClipPositiveValuesClippingMode);

            m_NegativeValuesClippingMode = new TransmitterValue<EClippingModeType>(
                this,
                Localization.CalculationHighClipNegativeValuesClippingMode,
                calcSource.HighClipNegativeValuesClippingMode);

            this.AddItem(m_PositiveValues);
            this.AddItem(m_NegativeValues);
            this.AddItem(m_PositiveValuesClippingMode);
            this.AddItem(m_NegativeValuesClippingMode);
        }

        /// <summary>
        /// Adds the dependency rules
        /// </summary>
        public override void AddRules()
        {
            // The inherited rules are kept. Each of the two rules below marks a threshold
            // irrelevant while its own clipping mode is relevant and equals ClipToValue, and
            // leaves it alone for any other mode.
            base.AddRules();

            // high clip rules
            this.Rule
                .IfRelevantAndEquals(m_NegativeValuesClippingMode, EClippingModeType.ClipToValue)
                .SetIrrelevant(m_NegativeValues);

            // Same rule for the positive side; the negative mode has no effect on the positive
            // threshold, and the positive mode has none on the negative one.
            this.Rule
                .IfRelevantAndEquals(m_PositiveValuesClippingMode, EClippingModeType.ClipToValue)
                .SetIrrelevant(m_PositiveValues);
        }

		/// <summary>
        /// Gets the positive values of this calculation high clip
        /// </summary>
        public TransmitterValue PositiveValues
        {
            get { return m_PositiveValues; }
        }

		/// <summary>
        /// Gets the negative values of this calculation high clip
        /// </summary>
        public TransmitterValue NegativeValues
        {
            get { return m_NegativeValues; }
        }

		/// <summary>
        /// Gets the clipping mode of the positive values
        /// </summary>
        public TransmitterValue<EClippingModeType> PositiveValuesClippingMode
        {
            get { return m_PositiveValuesClippingMode; }
        }

		/// <summary>
        /// Gets the clipping mode of the negative values
        /// </summary>
        public TransmitterValue<EClippingModeType> NegativeValuesClippingMode
        {
            get { return m_NegativeValuesClippingMode; }
        }
		
        /// <summary>
        /// Computed anew on each call rather than once in the constructor, so a change of the
        /// parent channel's measure changes the unit of both thresholds.
        /// </summary>
        private IUnit GetMeasureUnit()
        {
            return Helpers.GetMeasureUnit(m_CalculationProxy.GetMeasure(), m_CalculationProxy.GetChannelId(), m_UnitSelector);
        }
    }
}
