/*
 * Exposes the device's totalizer settings as a setup view model. The constructor gives the base
 * the totalizer logic and a localized header. It wraps each setting by type: bools for the
 * switches, an unsigned integer for the precision digits, and a GPP value for the increment
 * timeout. TotalizerHeader shows a fixed literal in the designer and the resource string
 * otherwise. UnsubscribeEvents detaches each wrapper before the base's cleanup.
 */
using System.ComponentModel;
using System.Windows;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class TotalizerSettingsViewModel : SetupViewModelBase
    {
        public TotalizerSettingsViewModel(ILogicTotalizer totalizer)
            : base(totalizer, global::LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTotalizerHeader)
        {
            // Precision is split into a default-precision switch and a separate digit count.
            IsDefaultPrecision = new TransmitterValueBoolViewModel(totalizer.IsDefaultPrecision);
            // The unsigned integer wrapper keeps the digit count from being entered as a negative
            // value in this view model.
            PrecisionDigits = new TransmitterValueUnsignedIntegerViewModel(totalizer.PrecisionDigits);
            // The timeout is built before its factory-default switch. The properties are declared
            // in the reverse order, which has no effect.
            IncrementTimeout = new TransmitterValueGppViewModel(totalizer.IncrementTimeout);
            IsIncrementTimeoutFactoryDefault = new TransmitterValueBoolViewModel(totalizer.IsFactoryDefaultIncrementTimeout);
            IsRecallLastValuesEnabled = new TransmitterValueBoolViewModel(totalizer.IsRecallLastValuesEnabled);
            IsWrappingValuesEnabled = new TransmitterValueBoolViewModel(totalizer.IsWrappingValuesEnabled);
            IsVolumeAndHeatTotalizingEnabled = new TransmitterValueBoolViewModel(totalizer.IsVolumeAndHeatTotalizingEnabled);
            IsShowDifferenceEnabled = new TransmitterValueBoolViewModel(totalizer.IsShowDifferenceEnabled);
            IsShowTotalsOnLowerDisplayLineEnabled = new TransmitterValueBoolViewModel(totalizer.IsShowTotalsOnLowerDisplayLineEnabled);
            // The source member is IsAutoToggleEnabled. The property name adds "Totalizer".
            IsAutoToggleTotalizerEnabled = new TransmitterValueBoolViewModel(totalizer.IsAutoToggleEnabled);
        }

#pragma warning disable 1591
        /// <summary>
        /// Gives the base a null logic object and builds no wrappers, so all setting properties
        /// stay null.
        /// </summary>
        public TotalizerSettingsViewModel()
            : base(null)
        {
        }
#pragma warning restore 1591

        public TransmitterValueBoolViewModel IsDefaultPrecision { get; private set; }
        public TransmitterValueUnsignedIntegerViewModel PrecisionDigits { get; private set; }

        public TransmitterValueBoolViewModel IsIncrementTimeoutFactoryDefault { get; private set; }
        public TransmitterValueGppViewModel IncrementTimeout { get; private set; }

        public TransmitterValueBoolViewModel IsRecallLastValuesEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsWrappingValuesEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsVolumeAndHeatTotalizingEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsShowDifferenceEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsShowTotalsOnLowerDisplayLineEnabled { get; private set; }
        public TransmitterValueBoolViewModel IsAutoToggleTotalizerEnabled { get; private set; }

        public string TotalizerHeader
        {
            get
            {
                // A new DependencyObject is used only to ask whether the designer is running. In
                // that case the literal "Totalizer" is returned.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "Totalizer";
                }

                // The same resource string given to the base constructor, read on each access.
                return global::LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTotalizerHeader;
            }
        }

        /// <summary>
        /// Detaches the ten wrappers built by the logic-taking constructor, then the base. The base
        /// call comes last.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            IsDefaultPrecision.UnsubscribeEvents();
            PrecisionDigits.UnsubscribeEvents();
            IncrementTimeout.UnsubscribeEvents();
            IsIncrementTimeoutFactoryDefault.UnsubscribeEvents();
            IsRecallLastValuesEnabled.UnsubscribeEvents();
            IsWrappingValuesEnabled.UnsubscribeEvents();
            IsVolumeAndHeatTotalizingEnabled.UnsubscribeEvents();
            IsShowDifferenceEnabled.UnsubscribeEvents();
            IsShowTotalsOnLowerDisplayLineEnabled.UnsubscribeEvents();
            IsAutoToggleTotalizerEnabled.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }
    }
}
