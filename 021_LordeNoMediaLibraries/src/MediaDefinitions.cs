/*
 * Builds the combined fluid and material catalogues once, at construction, from the built-in
 * libraries and any user substances passed in. When user substances are given, their fluid and
 * material lists become the user libraries before the catalogues are copied into arrays.
 */
namespace LordeNo.MediaLibraries
{
    using System.Collections.Generic;
    using System.Linq;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.MediaLibraries;

    using UserLibrariesFluid = UserLibraries.UserLibrariesFluid;
    using UserLibrariesMaterial = UserLibraries.UserLibrariesMaterial;

    /// <summary>
    /// Entry of MediaLibraries
    /// </summary>
    internal class MediaDefinitions : IMediaDefinitions
    {
        public MediaDefinitions(IUserSubstances userSubstances)
        {
            // With null, both default user libraries are kept, so the catalogues hold the built-in
            // entries plus whatever those defaults list.
            if (userSubstances != null)
            {
                UserLibrariesFluid userLibsFluid = new UserLibrariesFluid { UserLibrariesFluidList = userSubstances.UserFluids };
                UserLibrariesMaterial userLibsMaterial = new UserLibrariesMaterial { UserLibrariesMaterialList = userSubstances.UserMaterials };
                m_LibrariesFluid.SetULib(userLibsFluid);
                m_LibrariesMaterial.SetULib(userLibsMaterial);
            }

            // ToArray takes a snapshot now: built-in entries come first, then user entries, and
            // later changes to the user substance lists do not reach Fluids or Materials.
            m_AllFluids = m_LibrariesFluid.Fluids.ToArray();
            m_AllMaterials = m_LibrariesMaterial.Materials.ToArray();
        }

        public IEnumerable<ILibraryFluid> Fluids { get { return m_AllFluids; } }

        public IEnumerable<ILibraryMaterial> Materials { get { return m_AllMaterials; } }

        // Member properties
        private readonly ILibraryFluid[] m_AllFluids;
        private readonly ILibraryMaterial[] m_AllMaterials;
        private readonly LibrariesFluid m_LibrariesFluid = new LibrariesFluid();
        private readonly LibrariesMaterial m_LibrariesMaterial = new LibrariesMaterial();
    }
}
