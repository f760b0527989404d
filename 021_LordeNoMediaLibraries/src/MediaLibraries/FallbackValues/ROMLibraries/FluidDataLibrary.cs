using LordeNo.MediaLibraries;

namespace MediaLibraries.FallbackValues.ROMLibraries
{
    internal partial class FluidDataLibrary
    {
        internal const ushort cTK_MagicBit = 1;

        /// <summary>
        /// Starts null; every reader must cope with the table being empty until something assigns
        /// it, since nothing in this class fills it.
        /// </summary>
        internal static FluidProperties[] fluidPropertiesList = null;
        internal static BibWaterWMMProps[] RBibWaterWProps = null;
        /// <summary>
        /// Struct or reference fields left at default until assigned elsewhere; readers should not
        /// assume coefficients exist.
        /// </summary>
        internal static CoefficientsContainerSpecial15 FluidSpecial_StandardErdGas_GasCompFactor_Z;
        internal static CoefficientsContainerSpecial15 FluidSpecial_StandardErdGas_SoundSpeed;
        internal static CoefficientsContainerSpecial15 FluidSpecial_StandardErdGas_Viskosity;
        internal static CoefficientsContainerSpecial15 FluidSpecial_MethanGas_GasCompFactor_Z;
        internal static CoefficientsContainerSpecial15 FluidSpecial_MethanGas_SoundSpeed;
        internal static CoefficientsContainerSpecial15 FluidSpecial_MethanGas_Viskosity;

        public FluidDataLibrary()
        {
        }
    }
}
