namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the input linkage of a <see cref="IPhysicalChannel"/>.
    /// </summary>
    public interface IInputLinkage
    {
        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        IFluxusProperty<bool> IsEnabled { get; }

        /// <summary>
        /// Gets the channel which measure the same value.
        /// </summary>
        IFluxusPropertyWithString MeasuredBy { get; }
    }
}
