using LordeNo.MediaLibraries;

namespace MediaLibraries.FallbackValues.ROMLibraries
{
    internal partial class FluidDataLibrary
    {
        internal const ushort cTK_MagicBit = 1;

        /// <summary>
        /// Filled with the built-in fluids by the static constructor in FluidDataLibrary.Data.cs.
        /// </summary>
        internal static FluidProperties[] fluidPropertiesList = null;
        internal static BibWaterWMMProps[] RBibWaterWProps = null;
        /// <summary>
        /// The natural gas and methane tables, also filled in FluidDataLibrary.Data.cs.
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
