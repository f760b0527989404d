/*
 * Describes one captured signal snapshot: status, caller, channel, time and scaling factor,
 * grouped pipe, fluid, transducer and measure properties, and the signal data.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ISignalSnap
    {
        ESignalSnapStatus Status { get; }

        ESignalSnapCaller Caller { get; }

        string Channel { get; }

        DateTime Time { get; }

        double ScalingFactor { get; }

        string MeasuringPointName { get; }

        ISignalSnapPipeProperties PipeProperties { get; }

        ISignalSnapFluidProperties FluidProperties { get; }

        ISignalSnapTransducerProperties TransducerProperties { get; }

        ISignalSnapMeasureProperties MeasureProperties { get; }

        /// <summary>
        /// Optional, so a snapshot may carry no fluid detection properties.
        /// </summary>
        Optional<ISignalSnapFluidDetectionProperties> FluidDetectionProperties { get; }

        /// <summary>
        /// Nested sequences: an outer sequence of signals, each a sequence of double samples.
        /// </summary>
        IEnumerable<IEnumerable<double>> Signals { get; }
    }
}
