namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the contract of an noise trek object.
    /// </summary>
    public interface INoisetrek
    {
        /// <summary>
        /// Gets the type of usage.
        /// </summary>
        IFluxusProperty<EUsage> Usage { get; }

        /// <summary>
        /// Gets the noise trek mode.
        /// </summary>
        IFluxusProperty<ENoiseTrekMode> NoiseTrekMode { get; }

        /// <summary>
        /// Gets tt to nt.
        /// </summary>
        IQualifiedFluxusProperty<uint> TTtoNT { get; }

        /// <summary>
        /// Gets nt to tt.
        /// </summary>
        IQualifiedFluxusProperty<uint> NTtoTT { get; }

        /// <summary>
        /// Gets check tt.
        /// </summary>
        IQualifiedFluxusProperty<uint> CheckTT { get; }

        /// <summary>
        /// Gets keep checking.
        /// </summary>
        IQualifiedFluxusProperty<uint> KeepChecking { get; }
    }
}
