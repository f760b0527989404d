namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the physical channel corrections contract object.
    /// </summary>
    public interface IPhysicalChannelCorrections
    {
        /// <summary>
        /// Gets the corrections pre profile calibration usage enum.
        /// </summary>
        IFluxusProperty<EUsage> CorrectionsPreProfileCalibrationUsageEnum { get; }

        /// <summary>
        /// Gets the corrections pre profile calibration slope.
        /// </summary>
        IQualifiedFluxusProperty<double> CorrectionsPreProfileCalibrationSlope { get; }

        /// <summary>
        /// Gets the corrections pre profile calibration offset.
        /// </summary>
        IQualifiedFluxusProperty<double> CorrectionsPreProfileCalibrationOffset { get; }

        /// <summary>
        /// Gets the channel weighting usage enum.
        /// </summary>
        IFluxusProperty<EUsage> ChannelWeightingUsageEnum { get; }

        /// <summary>
        /// Gets the channel weighting factor.
        /// </summary>
        IBoundedFluxusProperty<double> ChannelWeightingFactor { get; }

        /// <summary>
        /// Gets the lwt pipe wall calibration usage enum.
        /// </summary>
        IFluxusProperty<EUsage> LwtPipeWallCalibrationUsageEnum { get; }

        /// <summary>
        /// Gets the lwt pipe wall calibration factor.
        /// </summary>
        IBoundedFluxusProperty<double> LwtPipeWallCalibrationFactor { get; }

        /// <summary>
        /// Gets the lwt pipe wall calibration material.
        /// </summary>
        IFluxusProperty<IDescriptorAndHash> LwtPipeWallCalibrationMaterial { get; }

        /// <summary>
        /// Gets the multi point calibration.
        /// </summary>
        IMultiPointCalibration MultiPointCalibration { get; }

        /// <summary>
        /// Gets the analytics correction.
        /// </summary>
        IAnalyticsCorrection AnalyticsCorrection { get; }
    }
}
