/*
 * Extends the device process output with its settings: activation, source selection, scaling from
 * a source range to physical percentages, error mode, pulse value and width, and the KombiMode.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IProcessOutput : IDeviceProcessOutput
    {
        IFluxusProperty<bool> IsActive { get; }

        /// <summary>
        /// IsLinked, IsHARTOutput and CanHandlePulses are plain bool getters, not property objects
        /// like the rest of this interface.
        /// </summary>
        bool IsLinked { get; }

        bool IsHARTOutput { get; }

        bool CanHandlePulses { get; }

        IFluxusProperty<bool> IsSrcTakeStatus { get; }

        IFluxusProperty<bool> IsNormallyClosed { get; }

        IFluxusPropertyWithString SourceChannel { get; }

        IFluxusProperty<EProcessOutputSourceRid> SourceItemRID { get; }

        IFluxusProperty<bool> IsAbsOfSource { get; }

        IFluxusProperty<double> ScalingSourceFrom { get; }

        IFluxusProperty<double> ScalingSourceTo { get; }

        IBoundedFluxusProperty<double> ScalingPhysicalFromPer { get; }

        IBoundedFluxusProperty<double> ScalingPhysicalToPer { get; }

        IBoundedFluxusProperty<double> ScalingPhysicalErrorPer { get; }

        IFluxusProperty<EErrorModeType> ErrorMode { get; }

        /// <summary>
        /// Pulse value and width use the bounded property type.
        /// </summary>
        IBoundedFluxusProperty<double> ScalingPulseValue { get; }

        IBoundedFluxusProperty<double> ScalingPulseWidth { get; }

        IFluxusPropertyWithSupportedValues<KombiMode> KombiMode { get; }
    }
}
