/*
 * Presents one process-input configuration record, together with its device description, as a set
 * of named property objects that can be read and written. The constructor builds every property
 * once, each from a setter lambda that writes a field of the `input` parameter through the base
 * `SetValue` and a getter lambda that reads the same field back. Those properties therefore share
 * state only through the captured `input`. The device description supplies the pin, the input
 * kind, whether active-current use is offered, and the limits for the scaling percentages.
 */
using LordeNo.DataSource.ArmFluxus;
using Generated = LordeNo.DataSource.Common.Generated;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Models;
using LordeNo.Definitions;


namespace LordeNo.DataSource.Common {

    internal class ProcessInput : ModelBase, IProcessInput, IDeviceProcessInput {

        /// <summary>
        /// Built in the constructor from the device description, with the same change handler the
        /// base class receives.
        /// </summary>
        private readonly IDevicePin m_DevicePin;

        private readonly Generated.ProcessInput m_Input;

        private readonly Generated.DeviceProcessInput m_DeviceInput;

        public ProcessInput(
            Generated.ProcessInput input,
            Generated.DeviceProcessInput deviceInput,
            DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler) {
            m_Input = input;
            m_DeviceInput = deviceInput;

            // The pin wrapper gets the same `dataChangedHandler` as this model, so both report
            // through one handler.
            m_DevicePin = new DevicePinIn(deviceInput, dataChangedHandler);

            IsActive = new FluxusProperty<bool>(
                "IsActive",
                v => base.SetValue(ref input.isActivated, v),
                () => input.isActivated);

            // This property is built whatever the device supports; only the `Optional` wrapper
            // below carries the device's `CanActAsActiveInput` flag.
            var isActAsActiveCurrentChangeable = new FluxusProperty<bool>(
                "ActAsActiveCurrent",
                v => base.SetValue(ref input.UseAsActiveCurrentInput, v),
                () => input.UseAsActiveCurrentInput);
            ActAsActiveCurrent = new Optional<IFluxusProperty<bool>>(
                isActAsActiveCurrentChangeable, deviceInput.CanActAsActiveInput);

            // The record holds the measure as a `uint`, so the value is cast on write and cast
            // back on read. A stored number with no matching `GPP` member is returned as is,
            // without a check.
            MeasureAsGPP = new FluxusProperty<GPP>(
                "MeasureAsGPP",
                v => base.SetValue(ref input.Measure_AsGPP_ENUM, (uint)v),
                () => (GPP)input.Measure_AsGPP_ENUM);

            UserMeasureName = new FluxusPropertyWithString(
                "UserMeasureName",
                v => base.SetValue(ref input.UserMeasureName, v),
                () => input.UserMeasureName,
                16U);

            UserMeasureUnit = new FluxusPropertyWithString(
                "UserMeasureUnit",
                v => base.SetValue(ref input.UserMeasureUnit, v),
                () => input.UserMeasureUnit,
                6U);

            // Digits are limited to 0 through 15 by a fixed container, unlike the scaling limits
            // below, which come from the device.
            UserMeasureDigits = new BoundedFluxusProperty<uint>(
                "UserMeasureDigits",
                v => base.SetValue(ref input.UserMeasureDigits, v),
                () => input.UserMeasureDigits,
                new CustomMinMaxContainer<uint>(0U, 15U, false));

            // One container serves all three percentage properties, so input-from, input-to and
            // error value share the device's `MinVal` and `MaxVal`. With `MinVal` 0 and `MaxVal`
            // 100, for example, each of the three is held to that same range.
            var scalingMinMaxContainer = new CustomMinMaxContainer<double>(deviceInput.MinVal, deviceInput.MaxVal, false);
            ScalingInputFromPer = new BoundedFluxusProperty<double>(
                "ScalingInputFromPer",
                v => base.SetValue(ref input.Scaling.InputFrom_per, v),
                () => input.Scaling.InputFrom_per,
                scalingMinMaxContainer);

            ScalingInputToPer = new BoundedFluxusProperty<double>(
                "ScalingInputToPer",
                v => base.SetValue(ref input.Scaling.InputTo_per, v),
                () => input.Scaling.InputTo_per,
                scalingMinMaxContainer);

            ScalingErrorValuePer = new BoundedFluxusProperty<double>(
                "ScalingErrorValuePer",
                v => base.SetValue(ref input.Scaling.ErrorValue_per, v),
                () => input.Scaling.ErrorValue_per,
                scalingMinMaxContainer);

            // The scaled property range has no bounds container and accepts any double.
            ScalingPropertyFrom = new FluxusProperty<double>(
                "ScalingPropertyFrom",
                v => base.SetValue(ref input.Scaling.PropertyFrom, v),
                () => input.Scaling.PropertyFrom);

            ScalingPropertyTo = new FluxusProperty<double>(
                "ScalingPropertyTo",
                v => base.SetValue(ref input.Scaling.PropertyTo, v),
                () => input.Scaling.PropertyTo);

            // Unlike the other plain properties, this one is given an extra fourth argument,
            // `ArmFluxusDefaults.Values.User.BoolTrue`.
            ScalingIsErrorDetection = new FluxusProperty<bool>(
                "ScalingIsErrorDetection",
                v => base.SetValue(ref input.Scaling.isErrorDetection, v),
                () => input.Scaling.isErrorDetection,
                ArmFluxusDefaults.Values.User.BoolTrue);

            TriggerIsEnabled = new FluxusProperty<bool>(
                "TriggerIsEnabled",
                v => base.SetValue(ref input.Trigger.isEnabled, v),
                () => input.Trigger.isEnabled);

            // The condition is stored as an `int` and cast to `ETriggerCondition` on read, with no
            // range check.
            TriggerCondition = new FluxusProperty<ETriggerCondition>(
                "TriggerCondition",
                v => base.SetValue(ref input.Trigger.Condition, (int)v),
                () => (ETriggerCondition)input.Trigger.Condition);

            TriggerValue = new FluxusProperty<double>(
                "TriggerValue",
                v => base.SetValue(ref input.Trigger.Value, v),
                () => input.Trigger.Value);

            TriggerHysteresis = new FluxusProperty<double>(
                "TriggerHysteresis",
                v => base.SetValue(ref input.Trigger.Hysteresis, v),
                () => input.Trigger.Hysteresis);

            // The glitch interval carries the alarm glitch min/max from the defaults, plus a
            // seconds unit with zero precision.
            TriggerGlitchInterval = new QualifiedFluxusProperty<double>(
                "TriggerGlitchInterval",
                v => base.SetValue(ref input.Trigger.GlitchInterval, v),
                () => input.Trigger.GlitchInterval,
                ArmFluxusDefaults.MinMax.AlarmGlitchInterval.AsDouble,
                Units.Time.Seconds0Prec);

            // The sensor type is kept in the byte field `TempSensorPT1000` and is cast to and from
            // `ETemperatureSensorType`.
            TemperatureSensorType = new FluxusProperty<ETemperatureSensorType>(
                "TemperatureSensorType",
                v => base.SetValue(ref input.TempSensorPT1000, (byte)v),
                () => (ETemperatureSensorType)input.TempSensorPT1000);

            // True is written as byte 1 and false as byte 0. On read, only exactly 1 counts as
            // true, so a stored 2 reads back as false.
            NegateBinaryInput = new FluxusProperty<bool>(
                "NegateBinaryInput",
                v => base.SetValue(ref input.NegateBinaryInput, v ? (byte)1 : (byte)0),
                () => input.NegateBinaryInput == 1);

            TempOffsetIsEnabled = new FluxusProperty<bool>(
                "TempOffsetIsEnabled",
                 v => base.SetValue(ref input.TempOffset.isEnabled, v),
                () => input.TempOffset.isEnabled);

            // The offset has no bounds and is qualified with a Celsius unit at two decimals.
            TempOffsetValue = new QualifiedFluxusProperty<double>(
                "TempOffsetValue",
                v => base.SetValue(ref input.TempOffset.Value, v),
                () => input.TempOffset.Value,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                Units.Temperature.Celsius2Prec);
        }


        public IDevicePin DevicePin { get { return m_DevicePin; } }

        /// <summary>
        /// The kind is cast from the device's `ProcInpKind_ENUM` on every read, without validation.
        /// The value therefore follows whatever the device record holds at that moment.
        /// </summary>
        public EProcessInputType InputType { get { return (EProcessInputType)m_DeviceInput.ProcInpKind_ENUM; } }

        public IFluxusProperty<bool> IsActive { get; private set; }

        /// <summary>
        /// The property is always present, paired with the device's `CanActAsActiveInput` flag,
        /// which callers consult to tell whether it applies.
        /// </summary>
        public Optional<IFluxusProperty<bool>> ActAsActiveCurrent { get; private set; }

        public IFluxusProperty<GPP> MeasureAsGPP { get; private set; }

        public IFluxusPropertyWithString UserMeasureName { get; private set; }

        public IFluxusPropertyWithString UserMeasureUnit { get; private set; }

        public IBoundedFluxusProperty<uint> UserMeasureDigits { get; private set; }

        /// <summary>
        /// The three scaling percentage properties share the single bounds container built from the
        /// device's `MinVal` and `MaxVal`.
        /// </summary>
        public IBoundedFluxusProperty<double> ScalingInputFromPer { get; private set; }

        public IBoundedFluxusProperty<double> ScalingInputToPer { get; private set; }

        public IBoundedFluxusProperty<double> ScalingErrorValuePer { get; private set; }

        public IFluxusProperty<double> ScalingPropertyFrom { get; private set; }

        public IFluxusProperty<double> ScalingPropertyTo { get; private set; }

        public IFluxusProperty<bool> ScalingIsErrorDetection { get; private set; }

        public IFluxusProperty<bool> TriggerIsEnabled { get; private set; }

        public IFluxusProperty<ETriggerCondition> TriggerCondition { get; private set; }

        public IFluxusProperty<double> TriggerValue { get; private set; }

        public IFluxusProperty<double> TriggerHysteresis { get; private set; }

        public IQualifiedFluxusProperty<double> TriggerGlitchInterval { get; private set; }

        public IFluxusProperty<ETemperatureSensorType> TemperatureSensorType { get; private set; }

        public IFluxusProperty<bool> NegateBinaryInput { get; private set; }

        public IFluxusProperty<bool> TempOffsetIsEnabled { get; private set; }

        public IQualifiedFluxusProperty<double> TempOffsetValue { get; private set; }
    }
}
