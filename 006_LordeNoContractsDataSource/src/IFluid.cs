namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the fluid of the <see cref="IPhysicalChannel"/>.
    /// </summary>
    public interface IFluid
    {
        /// <summary>
        /// Gets the library fluid.
        /// </summary>
        ILibraryFluid LibraryFluid { get; }

        /// <summary>
        /// Gets the fallback values.
        /// </summary>
        IFluidFallbackValues FallbackValues { get; }

        /// <summary>
        /// Sets the property bits.
        /// </summary>
        /// <param name="propertyBits">The property bits.</param>
        /// <remarks>
        /// This method is only for the specific purpose of the view-sire file converting!
        /// </remarks>
        void SetPropertyBits(uint propertyBits);
    }
}
