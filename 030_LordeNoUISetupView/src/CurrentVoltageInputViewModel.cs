/*
 * Wraps a current or voltage logic input for editing. It covers the measured quantity, a
 * user-defined value (name, unit and precision) and the scaling. The scaling runs between a sensor
 * range and a property range and has an optional error value. The trigger settings cover
 * condition, value, hysteresis, window and glitch interval. The constructor wraps each model value
 * in its own view model. UnsubscribeEvents releases all seventeen of them before the input base.
 */
namespace LordeNo.UI.SetupView
{
    using Contracts.Logic;
    using Contracts.DataSource;

    public class CurrentVoltageInputViewModel : InputViewModelBase
    {
        /// <summary>
        /// Any virtual member reached during this constructor runs before derived constructors,
        /// such as CurrentInputViewModel's, have set their own properties. Such overrides must
        /// therefore not rely on those properties while construction is still under way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public CurrentVoltageInputViewModel(ILogicCurrentVoltageInput input, bool isFirstInput, EProcessInputType processInputType)
            : base(input, input, isFirstInput)
        {
            // The Measure view model also gets the process input type. CurrentInputsViewModel
            // always passes Current.
            Measure = new TransmitterValueGppEnumViewModel(input.Measure, processInputType);
            // The user value name, unit and precision belong to the same user-defined measure
            // value.
            UserValueName = new TransmitterValueStringViewModel(input.MeasureUserValue.Name);
            UserValueUnit = new TransmitterValueStringViewModel(input.MeasureUserValue.Unit);
            UserValuePrecision = new TransmitterValueUnsignedIntegerViewModel(input.MeasureUserValue.Precision);
            // The sensor min and max, together with the property min and max on the next lines,
            // are the two ranges of the input scaling. Each end is wrapped separately.
            ScalingSensorMin = new TransmitterValueGppViewModel(input.Scaling.InputMin);
            ScalingSensorMax = new TransmitterValueGppViewModel(input.Scaling.InputMax);
            ScalingPropertyMin = new TransmitterValueGppViewModel(input.Scaling.MeasureMin);
            ScalingPropertyMax = new TransmitterValueGppViewModel(input.Scaling.MeasureMax);
            // Error detection and its error value are kept as two separate settings. The value
            // view model exists even when detection is off.
            ErrorDetectionEnabled = new TransmitterValueBoolViewModel(input.Scaling.IsErrorDetection);
            ErrorValue = new TransmitterValueGppViewModel(input.Scaling.ErrorValue);
            // The trigger is enabled here. The condition, value, hysteresis, window centre and
            // width, and glitch interval on the lines below are wrapped whether or not it is
            // enabled.
            ActivateTrigger = new TransmitterValueBoolViewModel(input.Trigger.IsEnabled);
            TriggerConditions = new TransmitterValueEnumViewModel<ETriggerCondition>(input.Trigger.Condition);
            TriggerValue = new TransmitterValueGppViewModel(input.Trigger.Value);
            TriggerHysteresis = new TransmitterValueGppViewModel(input.Trigger.Hysteresis);
            TriggerWindowCenter = new TransmitterValueGppViewModel(input.Trigger.WindowCenter);
            TriggerWindowWidth = new TransmitterValueGppViewModel(input.Trigger.WindowWidth);
            TriggerGlitchInterval = new TransmitterValueGppViewModel(input.Trigger.GlitchInterval);
        }

        public TransmitterValueGppEnumViewModel Measure { get; private set; }

        public TransmitterValueStringViewModel UserValueName { get; private set; }

        public TransmitterValueStringViewModel UserValueUnit { get; private set; }

        public TransmitterValueUnsignedIntegerViewModel UserValuePrecision { get; private set; }

        public TransmitterValueGppViewModel ScalingSensorMin { get; private set; }

        public TransmitterValueGppViewModel ScalingSensorMax { get; private set; }

        public TransmitterValueGppViewModel ScalingPropertyMin { get; private set; }

        public TransmitterValueGppViewModel ScalingPropertyMax { get; private set; }

        public TransmitterValueBoolViewModel ErrorDetectionEnabled { get; private set; }

        public TransmitterValueGppViewModel ErrorValue { get; private set; }

        public TransmitterValueBoolViewModel ActivateTrigger { get; private set; }

        public TransmitterValueEnumViewModel<ETriggerCondition> TriggerConditions { get; private set; }

        public TransmitterValueGppViewModel TriggerValue { get; private set; }

        public TransmitterValueGppViewModel TriggerHysteresis { get; private set; }

        public TransmitterValueGppViewModel TriggerWindowCenter { get; private set; }

        public TransmitterValueGppViewModel TriggerWindowWidth { get; private set; }

        public TransmitterValueGppViewModel TriggerGlitchInterval { get; private set; }

        public override void UnsubscribeEvents()
        {
            Measure.UnsubscribeEvents();
            UserValueName.UnsubscribeEvents();
            UserValueUnit.UnsubscribeEvents();
            UserValuePrecision.UnsubscribeEvents();
            ScalingSensorMin.UnsubscribeEvents();
            ScalingSensorMax.UnsubscribeEvents();
            ScalingPropertyMin.UnsubscribeEvents();
            ScalingPropertyMax.UnsubscribeEvents();
            ErrorDetectionEnabled.UnsubscribeEvents();
            ErrorValue.UnsubscribeEvents();
            ActivateTrigger.UnsubscribeEvents();
            TriggerConditions.UnsubscribeEvents();
            TriggerValue.UnsubscribeEvents();
            TriggerHysteresis.UnsubscribeEvents();
            TriggerWindowCenter.UnsubscribeEvents();
            TriggerWindowWidth.UnsubscribeEvents();
            TriggerGlitchInterval.UnsubscribeEvents();
            // The base runs last, after every value view model of this class has been released.
            base.UnsubscribeEvents();
        }
    }
}
