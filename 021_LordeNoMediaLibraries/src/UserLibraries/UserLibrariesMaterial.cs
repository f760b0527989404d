/*
 * Holds user-defined materials in a replaceable list and looks them up by numeric descriptor, in
 * the same way as the fluid library.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries.UserLibraries
{
    class UserLibrariesMaterial 
    {
        private IList<IUserMaterial> m_UserLibrariesMaterialList = new List<IUserMaterial>();

        public IList<IUserMaterial> UserLibrariesMaterialList
        {
            get { return m_UserLibrariesMaterialList; }
            set { m_UserLibrariesMaterialList = value; }
        }

        /// <summary>
        /// The first list entry with the descriptor wins; when none matches, the out value is null
        /// and ERR_BIB_DESC_NOT_FOUND (2) is returned instead of 0.
        /// </summary>
        internal int UserGetProps(uint descriptor, out IMaterialProperties materialProperties)
        {
            var material = m_UserLibrariesMaterialList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptor);
            if (material == null)
            {
                materialProperties = null;
                return ErrorConstants.ERR_BIB_DESC_NOT_FOUND;
            }

            materialProperties = material.Properties;
            return ErrorConstants.ERR_BIB_NONE;

        }

        /// <summary>
        /// Uses the same linear search as UserGetProps but reports only whether a match exists.
        /// </summary>
        internal bool UserIsInLib(uint descriptor)
        {
            var material = m_UserLibrariesMaterialList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptor);
            return material != null;
        }

    }
}
