namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the IP4 contract object.
    /// </summary>
    public interface IIP4
    {
        /// <summary>
        /// Gets the first byte.
        /// </summary>
        IBoundedFluxusProperty<byte> Byte0 { get; }

        /// <summary>
        /// Gets the second byte.
        /// </summary>
        IBoundedFluxusProperty<byte> Byte1 { get; }

        /// <summary>
        /// Gets the third byte.
        /// </summary>
        IBoundedFluxusProperty<byte> Byte2 { get; }

        /// <summary>
        /// Gets the fourth byte.
        /// </summary>
        IBoundedFluxusProperty<byte> Byte3 { get; }
    }
}
