using LordeNo.MediaLibraries;

namespace MediaLibraries.FallbackValues.ROMLibraries
{
    internal partial class FluidDataLibrary
    {
        static FluidDataLibrary()
        {
        }
    }
}
