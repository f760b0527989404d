/*
 * Presents the field calibration limits as a setup tab with four groups: gain limit, maximum
 * velocity limit, flow velocity low cut and thermal low cut. Each group gets a usage view model
 * plus one or two value view models, built from the matching part of the logic limits object. The
 * four header texts are looked up from the localizer on every read rather than stored.
 * UnsubscribeEvents releases all ten usage and value view models before the base.
 */
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class CalibrationLimitsTabViewModel : SetupViewModelBase
    {
        public CalibrationLimitsTabViewModel(ILogicFieldCalibrationLimits limits) : base(limits)
        {
            // The four limit groups are read once into locals, and every child view model below is
            // built from one of them.
            var gainLimit = limits.GainLimit;
            var maxVelocityLimit = limits.MaxVelocityLimit;
            var flowVelocityLowCut = limits.FlowVelocityLowCut;
            var thermalLowCut = limits.ThermalLowCut;
            // Gain limit and thermal low cut each carry a single value, while the velocity limit
            // and the flow velocity low cut are split into positive and negative values.
            GainLimitUsage = new TransmitterValueUsageViewModel(gainLimit.Usage);
            GainLimitValue = new TransmitterValueGppViewModel(gainLimit.Value);

            MaxVelocityLimitUsage = new TransmitterValueUsageViewModel(maxVelocityLimit.Usage);
            MaxVelocityLimitPositiveValues = new TransmitterValueGppViewModel(maxVelocityLimit.PositiveValues);
            MaxVelocityLimitNegativeValues = new TransmitterValueGppViewModel(maxVelocityLimit.NegativeValues);

            FlowVelocityLowCutUsage = new TransmitterValueUsageViewModel(flowVelocityLowCut.Usage);
            FlowVelocityLowCutPositiveValues = new TransmitterValueGppViewModel(flowVelocityLowCut.PositiveValues);
            FlowVelocityLowCutNegativeValues = new TransmitterValueGppViewModel(flowVelocityLowCut.NegativeValues);

            ThermalLowCutUsage = new TransmitterValueUsageViewModel(thermalLowCut.Usage);
            ThermalLowCutTempDiff = new TransmitterValueGppViewModel(thermalLowCut.TemperatureDifference);
        }

        public TransmitterValueUsageViewModel GainLimitUsage { get; private set; }
        public TransmitterValueUsageViewModel MaxVelocityLimitUsage { get; private set; }
        public TransmitterValueUsageViewModel FlowVelocityLowCutUsage { get; private set; }
        public TransmitterValueUsageViewModel ThermalLowCutUsage { get; private set; }

        public TransmitterValueGppViewModel GainLimitValue { get; private set; }
        public TransmitterValueGppViewModel MaxVelocityLimitPositiveValues { get; private set; }
        public TransmitterValueGppViewModel MaxVelocityLimitNegativeValues { get; private set; }
        public TransmitterValueGppViewModel FlowVelocityLowCutPositiveValues { get; private set; }
        public TransmitterValueGppViewModel FlowVelocityLowCutNegativeValues { get; private set; }
        public TransmitterValueGppViewModel ThermalLowCutTempDiff { get; private set; }

        /// <summary>
        /// Each header is fetched from Localizator under GlobalValue on every get, so the text is
        /// not cached here.
        /// </summary>
        public string GainLimitHeader
        {
            get
            {
                return Localizator.GetText(ECategory.GlobalValue, "FieldCalibrationGainLimit");
            }
        }

        public string MaxVelocityLimitHeader
        {
            get
            {
                return Localizator.GetText(ECategory.GlobalValue, "FieldCalibrationMaxVelocityLimit");
            }
        }

        public string FlowVelocityLowCutHeader
        {
            get
            {
                return Localizator.GetText(ECategory.GlobalValue, "FieldCalibrationFlowVelocityLowCut");
            }
        }

        public string ThermalLowCutHeader
        {
            get
            {
                return Localizator.GetText(ECategory.GlobalValue, "FieldCalibrationThermalLowCut");
            }
        }

        /// <summary>
        /// All ten children created in the constructor are released before base.UnsubscribeEvents
        /// runs.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            GainLimitUsage.UnsubscribeEvents();
            MaxVelocityLimitUsage.UnsubscribeEvents();
            FlowVelocityLowCutUsage.UnsubscribeEvents();

            GainLimitValue.UnsubscribeEvents();

            MaxVelocityLimitPositiveValues.UnsubscribeEvents();
            MaxVelocityLimitNegativeValues.UnsubscribeEvents();

            FlowVelocityLowCutPositiveValues.UnsubscribeEvents();
            FlowVelocityLowCutNegativeValues.UnsubscribeEvents();

            ThermalLowCutUsage.UnsubscribeEvents();
            ThermalLowCutTempDiff.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }
}
