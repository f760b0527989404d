using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries.ROMLibraries
{
  /// <summary>
  /// Internal fluid library in fallback ROM
  /// </summary>
  internal class ROMLibrariesFluid
  {
    /// <summary>
    /// Holds the shared fallback list itself, so every instance reads the same entries and any
    /// change to that list shows here too.
    /// </summary>
    private readonly IList<FluidProperties> m_ROMLibrariesFluidList;

    #region C'tors
    /// <summary>
    /// Default constructor
    /// </summary>
    internal ROMLibrariesFluid()
      {
        m_ROMLibrariesFluidList = global::MediaLibraries.FallbackValues.ROMLibraries.FluidDataLibrary.fluidPropertiesList;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Give back an enumeration of the fluid properties
    /// </summary>
    internal IEnumerable<ILibraryFluid> Fluids => m_ROMLibrariesFluidList;

    /// <summary>
    /// Gets the fluid properties from master propertie lib.
    /// </summary>
    ///<param name="descriptor">descriptor (identification number) of fluid</param>
    ///<param name="fluidProperties">Output for the fluid properties</param>
    internal int ROMGetProps(uint descriptor, out IFluidProperties fluidProperties)
      {
        // Only the descriptor is compared; when several entries share a descriptor, the first in
        // list order wins.
        IFluidProperties fp = m_ROMLibrariesFluidList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptor);
        if (fp == null)
        {
          fluidProperties = null;
          // Result code 2 means the descriptor is not in the library; the out value is then always
          // null.
          return ErrorConstants.ERR_BIB_DESC_NOT_FOUND;
        }
        else
        {
          fluidProperties = fp;
          // Result code 0 means found; the caller gets the list entry itself, so changes to it
          // reach every later lookup.
          return ErrorConstants.ERR_BIB_NONE;
        }
      }
    #endregion

    /// <summary>
    /// Checks if fluid descriptor passed is in lib or not
    /// </summary>
    /// <param name="descriptorAndHash">descriptor and hash code of the fluid</param>
    /// <returns>TRUE if descriptor is in library FALSE otherwise</returns>
    internal bool ROMIsInLib(IDescriptorAndHash descriptorAndHash)
    {
      bool isOk = false;
      // The hash in the argument is ignored, so a match on the descriptor alone counts as found; a
      // null argument throws here.
      var fp = m_ROMLibrariesFluidList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptorAndHash.Descriptor);
      if (fp != null)
      {
        // fluid descriptor found
        isOk = true;
      }
      return isOk;
    }
  }
}
