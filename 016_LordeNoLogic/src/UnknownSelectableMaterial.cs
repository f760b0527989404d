/*
 * Describes a material known only by a raw descriptor, a hash, a properties value, a roughness, a
 * damping and a sound speed, and reports it as category Unknown with no other material. IsPlastic
 * and IsSoundSpeedLongitudinal are worked out on each read from the properties value through
 * Constants.Material. The object serves as its own descriptor-and-hash record.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.MediaLibraries;

namespace LordeNo.Logic
{
    internal class UnknownSelectableMaterial : ILogicSelectableMaterial, IDescriptorAndHash
    {
        private readonly uint m_Properties;

        /// <summary>
        /// Arguments come in the order roughness, damping, sound speed, and all three are stored
        /// unchanged.
        /// </summary>
        public UnknownSelectableMaterial(ushort descriptor, ushort hash, uint properties, double typicalRoughness, double damping, double soundSpeed)
        {
            Descriptor = descriptor;
            Hash = hash;
            m_Properties = properties;

            TypicalRoughness = typicalRoughness;
            Damping = damping;
            SoundSpeed = soundSpeed;
        }

        public double Damping { get; private set; }
        public double SoundSpeed { get; private set; }
        public ILogicOtherMaterial OtherMaterial { get { return null; } }
        public bool IsPlastic { get { return Constants.Material.IsPlastic(m_Properties); } }
        public bool IsSoundSpeedLongitudinal { get { return Constants.Material.IsSoundSpeedLongClampon(m_Properties); } }
        public double TypicalRoughness { get; private set; }

        public EMediumType Type { get { return EMediumType.Material; } }
        public EMediumCategory Category { get { return EMediumCategory.Unknown; } }
        public IDescriptorAndHash DescriptorAndHash { get { return this; } }
        public ushort Descriptor { get; set; }
        public ushort Hash { get; set; }

        /// <summary>
        /// Always empty, since no user material is involved.
        /// </summary>
        internal string UserMaterialName { get { return string.Empty; } }
    }
}
