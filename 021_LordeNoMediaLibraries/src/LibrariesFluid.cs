/*
 * Answers fluid lookups by sending each descriptor to a built-in library or a user library
 * according to its medium category, and lists both libraries' entries as one sequence. The
 * built-in library is fixed, while the user library starts as a default-constructed instance that
 * SetULib can replace. IsInLib and GetProps use the same category routing, so a category that
 * finds nothing in one also finds nothing in the other.
 */
namespace LordeNo.MediaLibraries
{
    using System.Collections.Generic;
    using System.Linq;
    using LordeNo.Contracts.Common;

    using UserLibrariesFluid = UserLibraries.UserLibrariesFluid;

    internal class LibrariesFluid
    {
        internal IEnumerable<ILibraryFluid> Fluids
        {
            // Built-in entries come first, then user entries; the user list reference is taken
            // when this getter runs, but its items are read only when the result is enumerated.
            get { return m_ROMLibrariesFluid.Fluids.Concat(m_UserLibrariesFluid.UserLibrariesFluidList); }
        }

        public void SetULib(UserLibrariesFluid userLibsFluid)
        {
            // The argument must be non-null, because IsInLib, GetProps and Fluids dereference this
            // field without a check.
            m_UserLibrariesFluid = userLibsFluid;
        }

        internal bool IsInLib(IDescriptorAndHash descriptorAndHash)
        {
            bool isInLib = false;

            // Only User goes to the user library and only Known or Other to the built-in one; every
            // other category is never found.
            EMediumCategory category = Constants.Descriptor.GetMediumCategory(descriptorAndHash);
            switch (category)
            {
                case EMediumCategory.User:
                    // Unlike the material lookup, both fluid libraries receive the whole
                    // descriptor-and-hash object, not just its descriptor.
                    if (m_UserLibrariesFluid.UserIsInLib(descriptorAndHash))
                    {
                        isInLib = true;
                    }
                    break;
                case EMediumCategory.Known:
                case EMediumCategory.Other:
                    if (m_ROMLibrariesFluid.ROMIsInLib(descriptorAndHash))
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
        /// Returns null for Unknown, Etdc or other categories, and whatever the library leaves in
        /// props when the descriptor is absent.
        /// </summary>
        internal IFluidProperties GetProps(IDescriptorAndHash descriptorAndHash)
        {
            // Stays null only for categories that reach no library; each library call below
            // assigns it through its out parameter.
            IFluidProperties props = null;

            EMediumCategory category = Constants.Descriptor.GetMediumCategory(descriptorAndHash);
            switch (category)
            {
                case EMediumCategory.User:
                    m_UserLibrariesFluid.UserGetProps(descriptorAndHash.Descriptor, out props);
                    break;
                case EMediumCategory.Known:
                case EMediumCategory.Other:
                    m_ROMLibrariesFluid.ROMGetProps(descriptorAndHash.Descriptor, out props);
                    break;
                case EMediumCategory.Unknown:
                case EMediumCategory.Etdc:
                default:
                    break;
            }
      
            return props;
        }

        // Member properties
        private readonly ROMLibraries.ROMLibrariesFluid m_ROMLibrariesFluid = new ROMLibraries.ROMLibrariesFluid();
        /// <summary>
        /// Not readonly, unlike the built-in library, so that SetULib can swap it after
        /// construction.
        /// </summary>
        private UserLibrariesFluid m_UserLibrariesFluid = new UserLibrariesFluid();
    }
}
