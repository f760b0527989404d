/*
 * Fluid count and name-length limits plus property flag bits.
 */
namespace LordeNo.MediaLibraries
{
    // ReSharper disable once InconsistentNaming
    static class FluidConstants
    {
        private const uint UbibMaxNoOfFluids = 32;

        private const uint UbibFluidNameLength = 25;
        private const uint BibFluidNameLength = 17;

        private const uint RbibNoOfFluids = 57;

        /// <summary>
        /// Each flag is a distinct single bit from 0x01 to 0x20, so several can be OR-ed into one
        /// mask and tested with AND.
        /// </summary>
        internal const uint BIB_FLUID_PROP_GAS_AVAIL = 0x01;
        internal const uint BIB_FLUID_PROP_WMM_AVAIL = 0x02;
        internal const uint BIB_FLUID_PROP_STEAM_AVAIL = 0x04;
        internal const uint BIB_FLUID_PROP_ISERDGAS = 0x08;

        internal const uint BibFluidPropHpiIsAllLiquid = 0x10;
        internal const int BibFluidPropHpiIsHpi = 0x20;
    }
}
