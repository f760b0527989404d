/*
 * Wraps a source user material so it can be listed and compared like a user fluid, but without
 * transmitter values of its own. Every property reads straight through to the source material.
 * Equality goes by descriptor and hash, and Name prefers a translation that matches the current
 * culture.
 */
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Logic.Common;

namespace LordeNo.Logic
{
    public class UserMaterial : TransmitterItemContainerBase, ILogicUserMaterial
    {
        #region construction
        /// <summary>
        /// Attached to the given container and named; the other constructor parents the material
        /// under Root without a name or attachment.
        /// </summary>
        public UserMaterial(TransmitterItemContainerBase container, LocalizationInfo nameLocalizationInfo, IUserMaterial userMaterial)
            : base(container, nameLocalizationInfo, true)
        {
            SourceUserMaterial = userMaterial;
        }

        public UserMaterial(IUserMaterial userMaterial)
            : base(Root, null, false)
        {
            SourceUserMaterial = userMaterial;
        } 
        #endregion

        #region public interface

        #region Implementation of ILogicUserMedium

        public IUserMaterial SourceUserMaterial { get; private set; }

        /// <summary>
        /// Two wrappers compare equal when their descriptors and hashes do, whatever source objects
        /// they wrap.
        /// </summary>
        public bool IsEqual(ILogicUserMaterial material)
        {
            return IsEqual(material.DescriptorAndHash);
        }

        public bool IsEqual(IDescriptorAndHash materialDescriptorAndHash)
        {
            return DescriptorAndHash.IsEqual(materialDescriptorAndHash);
        }

        #endregion

        #region Implementaion of ILogicUserMedium

        /// <summary>
        /// Same lookup as UserFluid.Name: the first alternative translation whose language id
        /// matches the current culture's LCID, otherwise the source name.
        /// </summary>
        public string Name
        {
            get
            {
                if (SourceUserMaterial.AlternativeTranslations.Any())
                {
                    var culture = LordeNo.Localization.Localizator.CurrentCulture;
                    var alternativeTranslation = SourceUserMaterial.AlternativeTranslations.FirstOrDefault(tr => (int)tr.LanguageId == culture.LCID);
                    if (alternativeTranslation != null)
                        return alternativeTranslation.Translation;
                }
                return SourceUserMaterial.Name;
            }
        }

        public EMediumType Type
        {
            get { return SourceUserMaterial.Type; }
        }

        public EMediumCategory Category
        {
            get { return SourceUserMaterial.Category; }
        }

        public LordeNo.Contracts.Common.IDescriptorAndHash DescriptorAndHash
        {
            get { return SourceUserMaterial.DescriptorAndHash; }
        }

        #endregion

        #region Implementation of ILibraryMaterial

        public bool IsPlastic
        {
            get { return SourceUserMaterial.IsPlastic; }
        }

        public bool IsSoundSpeedLongitudinal
        {
            get { return SourceUserMaterial.IsSoundSpeedLongitudinal; }
        }

        public double TypicalRoughness
        {
            get { return SourceUserMaterial.TypicalRoughness; }
        }

        #endregion

        #endregion


    }
}
