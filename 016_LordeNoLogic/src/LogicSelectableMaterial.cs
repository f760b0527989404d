/*
 * Presents a selected material behind one interface, either as a user-defined other material or as
 * a library material. Each constructor sets exactly one of OtherMaterial and m_LibraryMaterial.
 * IsOtherMaterial, which is true when OtherMaterial is set, chooses which of the two every
 * property reads. The user-material accessors return null or an empty string unless a library
 * material in the User category is present.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    internal class LogicSelectableMaterial : ILogicSelectableMaterial
    {
        /// <summary>
        /// Null when the object was built from an other material.
        /// </summary>
        private readonly ILibraryMaterial m_LibraryMaterial;

        public LogicSelectableMaterial(ILogicOtherMaterial otherMaterial)
        {
            OtherMaterial = otherMaterial;
            m_LibraryMaterial = null;
        }

        public LogicSelectableMaterial(ILibraryMaterial libraryMaterial)
        {
            OtherMaterial = null;
            m_LibraryMaterial = libraryMaterial;
        }

        public ILogicOtherMaterial OtherMaterial { get; private set; }

        public bool IsPlastic
        {
            get
            {
                if (IsOtherMaterial)
                {
                    // An other material holds IsPlastic as a transmitter value, so its current
                    // Value is returned.
                    return OtherMaterial.IsPlastic.Value;
                }
                return m_LibraryMaterial.IsPlastic;
            }
        }

        public bool IsSoundSpeedLongitudinal
        {
            get
            {
                if (IsOtherMaterial)
                {
                    // Other materials are never treated as having a longitudinal sound speed.
                    return false;
                }
                return m_LibraryMaterial.IsSoundSpeedLongitudinal;
            }
        }

        public double TypicalRoughness
        {
            get
            {
                if (IsOtherMaterial)
                {
                    // An other material's roughness is read in its default unit.
                    return OtherMaterial.TypicalRoughness.ValueInDefaultUnit;
                }
                return m_LibraryMaterial.TypicalRoughness;
            }
        }

        public EMediumType Type { get { return EMediumType.Material; } }

        public EMediumCategory Category
        {
            get { return IsOtherMaterial ? OtherMaterial.Category : m_LibraryMaterial.Category; }
        }

        public IDescriptorAndHash DescriptorAndHash
        {
            get { return IsOtherMaterial ? OtherMaterial.DescriptorAndHash : m_LibraryMaterial.DescriptorAndHash; }
        }

        internal UserMaterial UserMaterial
        {
            get
            {
                // Null for other materials and for non-User categories. It is also null for
                // User-category materials that are not UserMaterial objects.
                if (m_LibraryMaterial == null || EMediumCategory.User != m_LibraryMaterial.Category)
                {
                    return null;
                }
                else
                {
                    return m_LibraryMaterial as UserMaterial;
                }
            }
        }

        internal string UserMaterialName
        {
            get
            {
                // Every branch without a user material name yields an empty string, never null.
                if (m_LibraryMaterial == null)
                {
                    return string.Empty;
                }
                else
                {
                    if (EMediumCategory.User == m_LibraryMaterial.Category)
                    {
                        var userMaterial = m_LibraryMaterial as UserMaterial;
                        if (userMaterial != null)
                        {
                            return userMaterial.Name;
                        }
                    }
                    return string.Empty;
                }
            }
        }

        private bool IsOtherMaterial
        {
            get { return OtherMaterial != null; }
        }
    }
}
