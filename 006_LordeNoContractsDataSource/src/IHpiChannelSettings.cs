namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the HPI channel settings of a <see cref="IPhysicalChannel"/>.
    /// </summary>
    public interface IHpiChannelSettings
    {
        /// <summary>
        /// Gets the fluid selection mode.
        /// </summary>
        IFluxusProperty<EFluidSelectionMode> FluidSelectionMode { get; }

        /// <summary>
        /// Gets a value indicating whether to always detect fluid.
        /// </summary>
        IFluxusProperty<EUsage> AlwaysDetectFluid { get; }

        /// <summary>
        /// Gets a value indicating whether to detect fluid after new batch.
        /// </summary>
        IFluxusProperty<EUsage> DetectFluidAfterNewBatch { get; }

        /// <summary>
        /// Gets a value indicating whether to force external only if batch is
        /// stable.
        /// </summary>
        IFluxusProperty<EUsage> ForceExtOnlyIfBatchIsStable { get; }

        /// <summary>
        /// Gets the slope damping.
        /// </summary>
        IQualifiedFluxusProperty<double> SlopeDamping { get; }

        /// <summary>
        /// Gets the glitch interval.
        /// </summary>
        IQualifiedFluxusProperty<double> GlitchInterval { get; }

        /// <summary>
        /// Gets the minimum duration.
        /// </summary>
        IQualifiedFluxusProperty<double> MinDuration { get; }

        /// <summary>
        /// Gets the slope threshold.
        /// </summary>
        IQualifiedFluxusProperty<double> SlopeThreshold { get; }

        /// <summary>
        /// Gets the slope threshold source.
        /// </summary>
        IReadOnlyFluxusProperty<EHpiSourceType> SlopeThresholdSource { get; }
    }
}
