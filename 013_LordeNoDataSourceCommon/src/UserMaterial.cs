/*
 * Presents a generated material record as a user medium, with its curve properties, alternative
 * translations and flags decoded from the property bits. The flags and roughness are computed from
 * the record on each read.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.Definitions;
using LordeNo.MediaLibraries;

namespace LordeNo.DataSource.Common
{
    internal class UserMaterial : Medium, IUserMaterial
    {
        internal readonly Generated.Material GeneratedMaterial;

        public UserMaterial(Generated.Material material, DataChangedHandler dataChangedHandler)
            : base(material, dataChangedHandler)
        {
            GeneratedMaterial = material;
            Properties = new MaterialProperties(material, dataChangedHandler);
            AlternativeTranslations = new UserSubstanceTranslationsList(material);
        }

        public IEnumerable<IUserSubstanceTranslation> AlternativeTranslations { get; private set; }
        public IMaterialProperties Properties { get; private set; }        
        public string Name { get { return GeneratedMaterial.Name; } }
        public bool IsSoundSpeedLongitudinal { get { return Constants.Material.IsSoundSpeedLongClampon(GeneratedMaterial.PropertyBits); } }
        public bool IsPlastic { get { return Constants.Material.IsPlastic(GeneratedMaterial.PropertyBits); } }
        
        /// <summary>
        /// Searches the element names for the first `Roughness` entry and returns the item at the
        /// same index. For example, names [SoundSpeedLong, Roughness] give index 1, so `Items[1]`
        /// is returned. If there is no entry, 0 is returned.
        /// </summary>
        public double TypicalRoughness
        {
            get
            {
                var index = Array.FindIndex(GeneratedMaterial.ItemsElementName, oneElem => oneElem == ItemsChoiceType1.Roughness);
                return index == -1 ? 0 : (double)GeneratedMaterial.Items[index]; 
            }
        }

        #region Debugging

        public override string ToString()
        {
            return String.Format("UserMaterial: {0}", Name);
        }

        #endregion
    }
}
