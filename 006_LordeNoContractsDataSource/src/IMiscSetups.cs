namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the MISC SETUPs contract object.
    /// </summary>
    public interface IMiscSetups
    {
        /// <summary>
        /// Gets a value indicating whether the lwt dispersion should be used.
        /// </summary>
        IFluxusProperty<EUsage> LWTDispersionUsage { get; }

        /// <summary>
        /// Gets the lwt dispersion factor.
        /// </summary>
        IBoundedFluxusProperty<double> LWTDispersionFactor { get; }
    }
}
