using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Proxy class for detection options of hpi setup.
    /// </summary>
    public class HpiBatchDetectionProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// The Hpi settings.
        /// </summary>
        private readonly IHpiChannelSettings m_HpiSettings;

        /// <summary>
        /// The unit selector.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;


        /// <summary>
        /// Initializes a new instance of the <see cref="HpiBatchDetectionProxy" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The name localization information.</param>
        /// <param name="hpiSettings">The Hpi settings.</param>
        /// <param name="unitSelector">The unit selector.</param>
        public HpiBatchDetectionProxy(ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IHpiChannelSettings hpiSettings,
            TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo)
        {
            m_HpiSettings = hpiSettings;
            m_UnitSelector = unitSelector;

            // The enum value is bound to the slope threshold source setting, so changing the watch
            // selection changes which source the threshold applies to.
            Watch = new TransmitterValue<EHpiSourceType>(this, Localization.HpiWatch, hpiSettings.SlopeThresholdSource);
            SlopeDamping = new TransmitterValue(this, Localization.HpiSlopeDamping, unitSelector, hpiSettings.SlopeDamping);
            // The threshold is wired through getter and setter lambdas instead of the unit
            // selector so that its unit can be the composite one built in GetSlopeThresholdUnit
            // rather than the setting's own unit.
            SlopeThreshold = new TransmitterValue(this, Localization.HpiSlopeThreshold, () => hpiSettings.SlopeThreshold.Value, d => hpiSettings.SlopeThreshold.Value = d, GetSlopeThresholdUnit);
            GlitchInterval = new TransmitterValue(this, Localization.HpiGlitchInterval, unitSelector, hpiSettings.GlitchInterval);
            MinDuration = new TransmitterValue(this, Localization.HpiMinDuration, unitSelector, hpiSettings.MinDuration);

            // Items are added in display order, so reordering these calls reorders the page.
            AddItem(Watch);
            AddItem(SlopeDamping);
            AddItem(SlopeThreshold);
            AddItem(GlitchInterval);
            AddItem(MinDuration);
        }

        /// <summary>
        /// Gets the hpi watch.
        /// </summary>
        /// <value>
        /// The hpi watch.
        /// </value>
        internal TransmitterValue<EHpiSourceType> Watch { get; private set; }

        /// <summary>
        /// Gets the hpi slope damping.
        /// </summary>
        /// <value>
        /// The hpi slope damping.
        /// </value>
        internal TransmitterValue SlopeDamping { get; private set; }

        /// <summary>
        /// Gets the hpi slope threshold.
        /// </summary>
        /// <value>
        /// The hpi slope threshold.
        /// </value>
        internal TransmitterValue SlopeThreshold { get; private set; }

        /// <summary>
        /// Gets the glitch interval.
        /// </summary>
        /// <value>
        /// The glitch interval.
        /// </value>
        internal TransmitterValue GlitchInterval { get; private set; }

        /// <summary>
        /// Gets the hpi min duration.
        /// </summary>
        /// <value>
        /// The hpi min duration.
        /// </value>
        internal TransmitterValue MinDuration { get; private set; }

        /// <summary>
        /// Gets the slope threshold unit.
        /// </summary>
        /// <returns>The slope threshold unit.</returns>
        private LordeNo.Contracts.Common.IUnit GetSlopeThresholdUnit()
        {
            // The unit is resolved afresh on each call, so a change of the selected unit system
            // shows up without rebuilding the proxy.
            var sourceUnit = m_UnitSelector.GetUnit(m_HpiSettings.SlopeThreshold.Unit.GPP);
            var defaultUnit = Units.GetDefaultGPPUnit(LordeNo.Contracts.Common.GPP.FlowVelocity);
            // The display name reads as a rate, the source unit over the default velocity flow
            // rate unit, while factor and offset still come from the source unit alone.
            var displayName = string.Format("{0} /{1}", LordeNo.Localization.Localizator.GetGPPUnit(sourceUnit), LordeNo.Localization.Localizator.GetGPPUnit(defaultUnit));
            // Four extra decimal places are shown because a slope per velocity unit is usually a
            // small number; for example a unit with 2 decimal places is shown with 6.
            var convertedUnit = new LordeNo.Contracts.Common.GPPUnit(displayName, sourceUnit.Factor, sourceUnit.Offset, sourceUnit.DecimalPlaces + 4);

            return convertedUnit;
        }
    }
}
