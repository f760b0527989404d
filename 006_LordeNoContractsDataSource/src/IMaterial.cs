namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the MATERIAL of the fluxus device.
    /// </summary>
    public interface IMaterial
    {
        /// <summary>
        /// Gets the library material.
        /// </summary>
        ILibraryMaterial LibraryMaterial { get; }

        /// <summary>
        /// Gets the fallback values.
        /// </summary>
        IMaterialFallbackValues FallbackValues { get; }

        /// <summary>
        /// Sets the property bits.
        /// </summary>
        /// <param name="propertyBits">The property bits.</param>
        /// <remarks>
        /// This method is only for the specific purpose of the view-sire file converting!
        /// </remarks>
        void SetPropertyBits(uint propertyBits);

        /// <summary>
        /// Sets the typical roughness.
        /// </summary>
        /// <param name="typicalRoughness">The typical roughness.</param>
        /// <remarks>
        /// This method is only for the specific purpose of the view-sire file converting!
        /// </remarks>
        void SetTypicalRoughness(double typicalRoughness);
    }
}
