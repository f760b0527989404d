/*
 * Groups two views over one Coat record, a LibraryMaterial and a MaterialFallbackValues, both
 * built with the same change handler. Writes made through either view, or through the forwarding
 * setters here, land in that shared record.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class Material : ModelBase, IMaterial
    {
        private LibraryMaterial m_LibraryMaterial;

        public Material(Generated.Coat coat, DataChangedHandler dataChangedHandler) : base(dataChangedHandler) {
            m_LibraryMaterial = new LibraryMaterial(coat, dataChangedHandler);
            FallbackValues = new MaterialFallbackValues(coat, dataChangedHandler);
        }

        public ILibraryMaterial LibraryMaterial
        {
            get { return m_LibraryMaterial; }
        }
        public IMaterialFallbackValues FallbackValues { get; private set; }

        /// <summary>
        /// Forwards to the library view, whose flags are read from these same bits.
        /// </summary>
        public void SetPropertyBits(uint propertyBits)
        {
            m_LibraryMaterial.SetPropertyBits(propertyBits);
        }

        public void SetTypicalRoughness(double typicalRoughness) {
            m_LibraryMaterial.SetTypicalRoughness(typicalRoughness);
        }
    }
}
