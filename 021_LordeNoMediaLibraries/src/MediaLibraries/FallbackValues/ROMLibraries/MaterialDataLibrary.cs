// Built-in material data of the media library. The original data tables are not in the tree, so
// this file holds the plainest working set of materials named in MaterialData, made from public
// physical data: longitudinal and transverse sound speeds in m/s at about 20 °C from common
// ultrasonic testing tables (no temperature dependence given), typical absolute roughness in m from
// the Moody chart. Damping is not given (0 dB/m). PVC is plastic, and its longitudinal sound speed
// is the one used for clamp-on.
using LordeNo.Contracts.Common;
using LordeNo.MediaLibraries;

namespace MediaLibraries.FallbackValues.ROMLibraries
{
    internal class MaterialDataLibrary
    {
        internal static MaterialProperties[] materialPropertiesList =
        {
            Material(MaterialData.cDESC_StahlNormal, 0, 5890.0, 3240.0, 4.5e-5),
            Material(MaterialData.cDESC_StahlNiro, 0, 5790.0, 3100.0, 1.5e-5),
            Material(MaterialData.cDESC_Kupfer, 0, 4660.0, 2330.0, 1.5e-6),
            Material(MaterialData.cDESC_Aluminium, 0, 6320.0, 3130.0, 1.5e-6),
            Material(MaterialData.cDESC_PVC, MaterialConstants.BIB_MATER_PROP_IS_PLASTIC | MaterialConstants.BIB_MATER_PROP_SOUND_SPEED_LONG_CLAMPON, 2395.0, 1060.0, 1.5e-6)
        };

        private static MaterialProperties Material(ushort descriptor, uint propertyBits, double soundSpeedLong, double soundSpeedTrans, double roughness)
        {
            return new MaterialProperties
            {
                DescriptorAndHash = new DescriptorAndHash(descriptor, 0),
                PropertyBits = propertyBits,
                SoundSpeedLong = Constant(soundSpeedLong),
                SoundSpeedTrans = Constant(soundSpeedTrans),
                DampLong = Constant(0.0),
                DampTrans = Constant(0.0),
                Roughness = roughness
            };
        }

        private static CoefficientsContainer Constant(double value)
        {
            var container = new CoefficientsContainer { EquId = EEquation.cTK_Polynom };
            container.Coeffs[0] = value;
            return container;
        }
    }
}
