/*
 * Adds writable property bits and a typical roughness to the Medium view of a Coat record. Its
 * longitudinal-sound-speed and plastic flags are worked out from those bits through
 * Constants.Material on each read, so they follow any later SetPropertyBits call.
 */
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.MediaLibraries;

namespace LordeNo.DataSource.Common
{
    internal class LibraryMaterial : Medium, ILibraryMaterial
    {
        private readonly Generated.Coat m_Coat;

        public LibraryMaterial(Generated.Coat coat, DataChangedHandler dataChangedHandler) : base(coat, dataChangedHandler) {
            m_Coat = coat;
        }
        public void SetPropertyBits(uint propertyBits)
        {
            SetValue(ref m_Coat.PropertyBits, propertyBits);
        }

        public void SetTypicalRoughness(double typicalRoughness) {
            SetValue(ref m_Coat.Roughness, typicalRoughness);
        }

        public bool IsSoundSpeedLongitudinal { get { return Constants.Material.IsSoundSpeedLongClampon(m_Coat.PropertyBits); } }
        public bool IsPlastic { get { return Constants.Material.IsPlastic(m_Coat.PropertyBits); } }
        /// <summary>
        /// Read-only here; writes go through SetTypicalRoughness.
        /// </summary>
        public double TypicalRoughness {
            get { return m_Coat.Roughness; }
        }
    }
}
