/*
 * Extends the device process input with per-input settings: activation, the measured quantity with
 * its user name, unit and digits, scaling, trigger, temperature sensor and offset, and binary
 * negation. Each setting is exposed as a property object, not as a raw value.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IProcessInput : IDeviceProcessInput
    {
        IFluxusProperty<bool> IsActive { get; }

        /// <summary>
        /// Wrapped in Optional, so an input may not offer this setting at all; check for presence
        /// before reading it.
        /// </summary>
        Optional<IFluxusProperty<bool>> ActAsActiveCurrent { get; }

        IFluxusProperty<GPP> MeasureAsGPP { get; }

        IFluxusPropertyWithString UserMeasureName { get; }

        IFluxusPropertyWithString UserMeasureUnit { get; }

        IBoundedFluxusProperty<uint> UserMeasureDigits { get; }

        /// <summary>
        /// The three scaling percentages use the bounded property type, unlike the two plain
        /// scaling values below them.
        /// </summary>
        IBoundedFluxusProperty<double> ScalingInputFromPer { get; }

        IBoundedFluxusProperty<double> ScalingInputToPer { get; }

        IBoundedFluxusProperty<double> ScalingErrorValuePer { get; }

        IFluxusProperty<double> ScalingPropertyFrom { get; }

        IFluxusProperty<double> ScalingPropertyTo { get; }

        IFluxusProperty<bool> ScalingIsErrorDetection { get; }

        IFluxusProperty<bool> TriggerIsEnabled { get; }

        IFluxusProperty<ETriggerCondition> TriggerCondition { get; }

        IFluxusProperty<double> TriggerValue { get; }

        IFluxusProperty<double> TriggerHysteresis { get; }

        IQualifiedFluxusProperty<double> TriggerGlitchInterval { get; }

        IFluxusProperty<ETemperatureSensorType> TemperatureSensorType { get; }

        IFluxusProperty<bool> NegateBinaryInput { get; }

        IFluxusProperty<bool> TempOffsetIsEnabled { get; }

        IQualifiedFluxusProperty<double> TempOffsetValue { get; }
    }
}
