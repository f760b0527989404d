/*
 * Exposes one material's settings as a container of transmitter values, each bound to a getter and
 * a setter over the material model. The constructor stores the material and the physical channel
 * proxy, then Initialize creates seven values and registers them with AddItem. Descriptor, hash,
 * damping and sound speed read and write straight through objects captured once at initialization.
 * Roughness and property bits read from the library material but write through setter methods on
 * the material. The name is computed from descriptor and hash against the channel's user
 * materials, and writes to it are discarded.
 */
using System.Collections.Generic;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class MaterialProxy : TransmitterItemContainerBase
    {
        #region members

        /// <summary>
        /// Source of every value in this container; Initialize dereferences it and its
        /// LibraryMaterial inside the constructor, so both must be non-null when the proxy is
        /// built.
        /// </summary>
        private readonly IMaterial m_Material;
        /// <summary>
        /// Supplies the channel's user materials, which GetMaterialName passes to the name lookup
        /// and UserMaterials hands out unchanged.
        /// </summary>
        private readonly PhysicalChannelProxy m_PhysicalChannelProxy;

        #endregion members

        #region ctors

        public MaterialProxy(ITransmitterItemContainer container, PhysicalChannelProxy physicalChannelProxy,
                             LocalizationInfo nameLocalizationInfo, IMaterial material)
            : base(container, nameLocalizationInfo, true)
        {
            // Both fields are set before Initialize, because Initialize reads them and builds
            // lambdas over them.
            m_PhysicalChannelProxy = physicalChannelProxy;
            m_Material = material;
            Initialize();
        }

        #endregion ctors

        #region properties

        internal TransmitterValue<ushort> MaterialDescriptor { get; private set; }

        internal TransmitterValue<ushort> MaterialHash { get; private set; }

        internal TransmitterValue<uint> PropertyBits { get; private set; }


        internal TransmitterValue<string> MaterialName { get; private set; }

        internal TransmitterValue<double> TypicalRoughness { get; private set; }

        internal TransmitterValue<double> Damping { get; private set; }

        internal TransmitterValue<double> SoundSpeed { get; private set; }

        /// <summary>
        /// Returns null when no material is set; otherwise it asks the material for its library
        /// material again on every read rather than using the object captured in Initialize.
        /// </summary>
        internal IDescriptorAndHash DescriptorAndHash
        {
            get
            {
                return m_Material == null ? null : m_Material.LibraryMaterial.DescriptorAndHash;
            }
        }

        internal IEnumerable<ILogicUserMaterial> UserMaterials
        {
            get { return m_PhysicalChannelProxy.UserMaterials; }
        }

        #endregion

        #region private methods

        private void Initialize()
        {
            // These three locals are captured by the lambdas below, so descriptor, hash, damping
            // and sound speed stay tied to the objects fetched now even if the material later
            // returns different instances; roughness and property bits go through methods that
            // re-read m_Material on each call.
            var material = m_Material.LibraryMaterial;
            var descAndHash = material.DescriptorAndHash;
            var fallBacks = m_Material.FallbackValues;
            MaterialDescriptor = new TransmitterValue<ushort>(this, Localization.CommonDescriptor,
                                                              () => descAndHash.Descriptor,
                                                              b => descAndHash.Descriptor = b);

            MaterialHash = new TransmitterValue<ushort>(this, Localization.CommonHash,
                                                        () => descAndHash.Hash, b => descAndHash.Hash = b);

            // The setter ignores its argument, because the name is derived from descriptor and
            // hash and is never stored.
            MaterialName = new TransmitterValue<string>(
              this, Localization.MaterialName, GetMaterialName, s => { });

            PropertyBits = new TransmitterValue<uint>(this, Localization.MaterialFallbackPropertyBits,
                                                      GetPropertyBits, SetPropertyBits);

            TypicalRoughness = new DoubleTransmitterValue(
              this, Localization.MaterialFallbackRoughness, GetTypicalRoughness,
              SetTypicalRoughness
              );

            Damping = new DoubleTransmitterValue(this, Localization.MaterialFallbackDamping, () => fallBacks.Damping,
                                                 b => fallBacks.Damping = b);

            SoundSpeed = new DoubleTransmitterValue(this, Localization.MaterialFallbackSoundspeed, () => fallBacks.SoundSpeed,
                                                    b => fallBacks.SoundSpeed = b);

            // Registration order differs from creation order: the name is added between descriptor
            // and hash.
            AddItem(MaterialDescriptor);
            AddItem(MaterialName);
            AddItem(MaterialHash);
            AddItem(PropertyBits);
            AddItem(TypicalRoughness);
            AddItem(Damping);
            AddItem(SoundSpeed);
        }

        /// <summary>
        /// get material name by descriptor and hash from assigned material to a path
        /// </summary>
        private string GetMaterialName()
        {
            // Returns the unknown-material text when either the material or its library material
            // is missing, before any descriptor or hash is read.
            if (m_Material == null)
                return LordeNo.Localization.Setup.Setup.ChannelMaterialUnknown;

            var libraryMaterial = m_Material.LibraryMaterial;

            if (libraryMaterial == null)
                return LordeNo.Localization.Setup.Setup.ChannelMaterialUnknown;

            var descriptor = libraryMaterial.DescriptorAndHash.Descriptor;

            var hash = libraryMaterial.DescriptorAndHash.Hash;

            // The result depends on both the descriptor and hash pair and on the channel's current
            // user-material list.
            var materialName = Helpers.GetMaterialName(descriptor, hash, m_PhysicalChannelProxy.UserMaterials);

            return materialName;
        }


        /// <summary>
        /// Create PropertyBits from the library material
        /// </summary>
        private uint GetPropertyBits()
        {
            // Computed from the library material on every read, while writes go through
            // SetPropertyBits on the material. A read after a write therefore returns whatever
            // CreatePropertyBits derives from the library material at that moment.
            uint fallbackMat = LordeNo.MediaLibraries.Constants.Material.CreatePropertyBits(m_Material.LibraryMaterial);

            return fallbackMat;
        }

        private void SetPropertyBits(uint value)
        {
            m_Material.SetPropertyBits(value);
        }

        private double GetTypicalRoughness()
        {
            // Reads the library material, but SetTypicalRoughness writes through the material
            // object, the same split as for property bits.
            return m_Material.LibraryMaterial.TypicalRoughness;
        }

        private void SetTypicalRoughness(double value)
        {
            m_Material.SetTypicalRoughness(value);
        }

        #endregion
    }
}
