namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the GAIN of the fluxus device.
    /// </summary>
    public interface IGain
    {
        /// <summary>
        /// Gets the usage (automatic or manual).
        /// </summary>
        IFluxusProperty<EUsage> Usage { get; }

        /// <summary>
        /// Gets the GAIN to invalid.
        /// </summary>
        IQualifiedFluxusProperty<double> GainToInvalid { get; }
    }
}
