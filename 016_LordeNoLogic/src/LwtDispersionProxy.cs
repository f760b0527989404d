using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Proxy class for LWT dispersion setup.
    /// </summary>
    public class LwtDispersionProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// The unit selector.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="LwtDispersionProxy" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The NameLocalizationInfo.</param>
        /// <param name="miscSetups">The Misc-Setup settings.</param>
        /// <param name="unitSelector">The unit selector.</param>
        public LwtDispersionProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IMiscSetups miscSetups, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo)
        {
            m_UnitSelector = unitSelector;
            // The unit selector is stored before Initialize runs because the Factor unit lambda
            // reads it.
            Initialize(miscSetups);
        }

        /// <summary>
        /// Gets the usage.
        /// </summary>
        /// <value>
        /// The usage.
        /// </value>
        public TransmitterValue<EUsage> Usage { get; private set; }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        /// <value>
        /// The factor.
        /// </value>
        public TransmitterValue Factor { get; private set; }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="miscSetups">The <see cref="IMiscSetups"/>.</param>
        private void Initialize(IMiscSetups miscSetups)
        {
            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, miscSetups.LWTDispersionUsage);
            // The factor has no physical quantity, so its unit is whatever the selector returns
            // for GPP.Undef; the lambda defers that lookup until the unit is needed.
            Factor = new TransmitterValue(this, Localization.LwtDispersionFactor, miscSetups.LWTDispersionFactor, () => m_UnitSelector.GetUnit(LordeNo.Contracts.Common.GPP.Undef));

            AddItem(Usage);
            AddItem(Factor);
        }
    }
}
