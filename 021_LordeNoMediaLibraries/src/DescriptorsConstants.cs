/*
 * Inclusive First/Last descriptor ranges that split one uint number space between materials and
 * fluids without overlap.
 */
namespace LordeNo.MediaLibraries
{
    static class DescriptorsConstants
    {
        #region Material

        /// <summary>
        /// Material blocks are 0–999, 4000–5999, 9000–9999 and 20000–29999, so a descriptor such as
        /// 4500 falls in the user Flxid block.
        /// </summary>
        internal const uint DescMaterialROMFirst = 0;
        internal const uint DescMaterialROMLast = 999;

        #region UserLibraries

        internal const uint DescMaterialUserFlxidFirst = 4000;
        internal const uint DescMaterialUserFlxidLast = 5999;
        internal const uint DescMaterialUserUnspecFirst = 9000;
        internal const uint DescMaterialUserUnspecLast = 9999;
        
        internal const uint DescMaterialUserRefIdFirst = 20000;
        internal const uint DescMaterialUserRefIdLast = 29999;

        #endregion
        
        #endregion
 
        #region Fluid

        /// <summary>
        /// The first three fluid blocks are the material ones shifted by 10000 (for example, 4000
        /// becomes 14000), while the RefId block moves up to 30000–39999.
        /// </summary>
        internal const uint DescFluidROMFirst = 10000;
        internal const uint DescFluidROMLast = 10999;

        #region UserLibraries

        internal const uint DescFluidUserFlxidFirst = 14000;
        internal const uint DescFluidUserFlxidLast = 15999;
        internal const uint DescFluidUserUnspecFirst = 19000;
        internal const uint DescFluidUserUnspecLast = 19999;

        internal const uint DescFluidUserRefIdFirst = 30000;
        internal const uint DescFluidUserRefIdLast = 39999;

        #endregion
        
        #endregion
    }
}
