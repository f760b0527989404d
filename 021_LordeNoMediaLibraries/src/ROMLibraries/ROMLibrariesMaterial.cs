using System.Linq;
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries.ROMLibraries
{
  /// <summary>
  /// Internal material library in fallback ROM
  /// </summary>
  internal class ROMLibrariesMaterial
  {
    private readonly IList<MaterialProperties> m_ROMLibrariesMaterialList;

    #region C'tors
    /// <summary>
    /// Default constructor
    /// </summary>
    internal ROMLibrariesMaterial()
    {
      // Holds the shared fallback material list itself, so all instances see the same entries and
      // any later change to that list.
      m_ROMLibrariesMaterialList = global::MediaLibraries.FallbackValues.ROMLibraries.MaterialDataLibrary.materialPropertiesList;
        }
        #endregion
    #region ILibrary Members

    /// <summary>
    /// Give back an enumeration of the material properties
    /// </summary>
    public IEnumerable<ILibraryMaterial> Materials => m_ROMLibrariesMaterialList;

    /// <summary>
    /// Gets the material properties from master propertie lib.
    /// </summary>
    ///<param name="descriptor">descriptor (identification number) of material</param>
    ///<param name="materialProperties">Output for the material properties. Set to null if descriptor is not found
    ///or if an error occured</param>
    internal int ROMGetProps(uint descriptor, out IMaterialProperties materialProperties)
    {
      // Matches on the descriptor only; with duplicate descriptors the first entry in list order
      // is returned.
      var mp = m_ROMLibrariesMaterialList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptor);
      if (mp == null)
      {
        materialProperties = null;
        // Code 2 stands for not found, with the out value set to null; no other failure code is
        // produced here.
        return ErrorConstants.ERR_BIB_DESC_NOT_FOUND;
      }
      else
      {
        materialProperties = mp;
        // Code 0 stands for found; the stored entry is handed out directly, so edits to it affect
        // later lookups.
        return ErrorConstants.ERR_BIB_NONE;
      }
    }
    #endregion

    /// <summary>
    /// Checks if material descriptor passed is in lib or not
    /// </summary>
    /// <param name="descriptor">descriptor of the materiel</param>
    /// <returns>TRUE if descriptor is in library FALSE otherwise</returns>
    internal bool ROMIsInLib(uint descriptor)
    {
      // Same match rule as ROMGetProps, so both methods always agree on whether a descriptor is
      // present.
      var mp = m_ROMLibrariesMaterialList.FirstOrDefault(d => d.DescriptorAndHash.Descriptor == descriptor);
      return mp != null;
    }
  }
}
