using LordeNo.MediaLibraries;

namespace MediaLibraries.FallbackValues.ROMLibraries
{
    internal class MaterialDataLibrary
    {
        internal static MaterialProperties[] materialPropertiesList = { };
    }
}
