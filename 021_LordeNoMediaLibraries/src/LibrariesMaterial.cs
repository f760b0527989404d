/*
 * Answers material lookups by sending each descriptor to a built-in library or a user library
 * according to its medium category, and lists both libraries' entries as one sequence. The user
 * library can be replaced through SetULib, while the built-in one is fixed. The category is worked
 * out from the whole descriptor-and-hash, but the libraries are queried with its descriptor part
 * only.
 */
namespace LordeNo.MediaLibraries
{
    using System.Collections.Generic;
    using System.Linq;
    using LordeNo.Contracts.Common;

    using UserLibrariesMaterial = UserLibraries.UserLibrariesMaterial;

    internal class LibrariesMaterial
    {
        internal IEnumerable<ILibraryMaterial> Materials
        {
            // Built-in materials come first, followed by the current user list; the user items are
            // read only when the result is enumerated.
            get { return m_ROMLibrariesMaterial.Materials.Concat(m_UserLibrariesMaterial.UserLibrariesMaterialList); }
        }
        public void SetULib(UserLibrariesMaterial userLibsMaterial)
        {
            // A null argument would make later User lookups and Materials fail, since the field is
            // used without a check.
            m_UserLibrariesMaterial = userLibsMaterial;
        }

        internal bool IsInLib(IDescriptorAndHash descriptor)
        {
            bool isInLib = false;

            // User checks the user library, Known and Other the built-in one; Unknown, Etdc and
            // anything else report false.
            EMediumCategory category = Constants.Descriptor.GetMediumCategory(descriptor);
            switch (category)
            {
                case EMediumCategory.User:
                    if (m_UserLibrariesMaterial.UserIsInLib(descriptor.Descriptor))
                    {
                        isInLib = true;
                    }
                    break;
                case EMediumCategory.Known:
                case EMediumCategory.Other:
                    if (m_ROMLibrariesMaterial.ROMIsInLib(descriptor.Descriptor))
                    {
                        isInLib = true;
                    }
                    break;
                case EMediumCategory.Unknown:
                case EMediumCategory.Etdc:
                default:
                    break;
            }

            return isInLib;
        }

        /// <summary>
        /// Returns null for Unknown, Etdc and unlisted categories; for User, Known and Other it
        /// returns whatever the chosen library assigns to its out parameter.
        /// </summary>
        internal IMaterialProperties GetProps(IDescriptorAndHash descriptor)
        {
            IMaterialProperties props = null;

            EMediumCategory category = Constants.Descriptor.GetMediumCategory(descriptor);
            switch (category)
            {
                case EMediumCategory.User:
                    m_UserLibrariesMaterial.UserGetProps(descriptor.Descriptor, out props);
                    break;
                case EMediumCategory.Known:
                case EMediumCategory.Other:
                    m_ROMLibrariesMaterial.ROMGetProps(descriptor.Descriptor, out props);
                    break;
                case EMediumCategory.Unknown:
                case EMediumCategory.Etdc:
                default:
                    break;
            }
         
            return props;
        }

        // Member properties
        private readonly ROMLibraries.ROMLibrariesMaterial m_ROMLibrariesMaterial = new ROMLibraries.ROMLibrariesMaterial();
        /// <summary>
        /// Left writable so that SetULib can replace the default instance.
        /// </summary>
        private UserLibrariesMaterial m_UserLibrariesMaterial = new UserLibrariesMaterial();
    }
}
