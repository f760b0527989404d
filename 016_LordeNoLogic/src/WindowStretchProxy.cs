/*
 * Presents a window correction's usage flag and stretch factor as a two-item container, with the
 * factor's unit resolved as a percentage through a unit selector.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class WindowStretchProxy : TransmitterItemContainerBase
    {
        #region members

        /// <summary>
        /// Read by the factor's unit lambda each time a unit is requested, not only once during
        /// construction.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;

        #endregion

        #region WindowStretchProxy

        public WindowStretchProxy(ITransmitterItemContainer container,
                                  LocalizationInfo nameLocalizationInfo,
                                  IWindowCorrection windowCorrection,
                                  TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            // Assigned before Initialize, so the field is already set if the unit lambda runs
            // while the factor value is being created.
            m_UnitSelector = unitSelector;
            Initialize(windowCorrection);
        }

        #endregion WindowStretchProxy

        #region properties

        public TransmitterValue<EUsage> Usage { get; private set; }

        public TransmitterValue Factor { get; private set; }

        #endregion properties

        private void Initialize(IWindowCorrection windowCorrection)
        {
            Usage = new UsageTransmitterValue(this, Localization.CommonUsage,
                                              windowCorrection.Usage);
            // The unit is requested from the selector with GPP.Percent on each call, so it follows
            // whatever unit the selector returns at that moment.
            Factor = new TransmitterValue(this, Localization.WindowStretchFactor,
                                          windowCorrection.Factor, () => m_UnitSelector.GetUnit(GPP.Percent));

            AddItem(Usage);
            AddItem(Factor);
        }
    }
}
