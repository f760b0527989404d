/*
 * Holds user-defined fluids in a replaceable list and looks them up by numeric descriptor.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries.UserLibraries
{
    class UserLibrariesFluid 
    {
        private IList<IUserFluid> m_UserLibrariesFluidList = new List<IUserFluid>();

        public IList<IUserFluid> UserLibrariesFluidList
        {
            get { return m_UserLibrariesFluidList; }
            set { m_UserLibrariesFluidList = value; }
        }

        /// <summary>
        /// Returns ERR_BIB_NONE with the properties of the first fluid whose descriptor matches, or
        /// ERR_BIB_DESC_NOT_FOUND with null; duplicates after the first are ignored.
        /// </summary>
        internal int UserGetProps(uint descriptor, out IFluidProperties fluidProperties)
        {
            fluidProperties = null;

            var fluid = m_UserLibrariesFluidList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptor);
            if (fluid == null) return ErrorConstants.ERR_BIB_DESC_NOT_FOUND;

            fluidProperties = fluid.Properties;
            return ErrorConstants.ERR_BIB_NONE;
        }

        internal bool UserIsInLib(IDescriptorAndHash descriptorAndHash)
        {
            // Compares only the Descriptor part of the argument, so a differing hash still counts
            // as present.
            var fluid = m_UserLibrariesFluidList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptorAndHash.Descriptor);
            return fluid != null;
        }
    }
}
