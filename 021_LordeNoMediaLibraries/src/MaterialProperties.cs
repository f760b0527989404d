/*
 * Serves as one material entry, as both its property set and its library record. Stored bits,
 * descriptor and coefficient containers are settable, while type, category and the plastic and
 * longitudinal flags are worked out on every read.
 */
namespace LordeNo.MediaLibraries
{
    using LordeNo.Contracts.Common;

    internal class MaterialProperties : IMaterialProperties, ILibraryMaterial
    {
        public uint PropertyBits { get; set; }

        public IDescriptorAndHash DescriptorAndHash { get; set; }

        public uint InfoBits { get; set; }

        public ICoefficientsContainer SoundSpeedLong { get; set; }

        public ICoefficientsContainer SoundSpeedTrans { get; set; }
        public ICoefficientsContainer DampLong { get; set; }
        public ICoefficientsContainer DampTrans { get; set; }
        public double Roughness { get; set; }
        public EMediumType Type { get { return EMediumType.Material; } }
        /// <summary>
        /// Recomputed from DescriptorAndHash on each access, so it follows any later reassignment
        /// of that property.
        /// </summary>
        public EMediumCategory Category { get { return Constants.Descriptor.GetMediumCategory(DescriptorAndHash); } }
        public bool IsPlastic { get { return Constants.Material.IsPlastic(PropertyBits); } }
        public bool IsSoundSpeedLongitudinal { get { return Constants.Material.IsSoundSpeedLongClampon(PropertyBits); } }
        /// <summary>
        /// Mirrors Roughness directly, so setting Roughness also changes this value.
        /// </summary>
        public double TypicalRoughness { get { return Roughness; } }
    }
}
