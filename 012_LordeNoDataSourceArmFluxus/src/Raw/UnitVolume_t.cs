/*
 * Byte-sized volume-unit codes, numbered without gaps from 0x0 to 0x11, so any field of this type
 * takes exactly one byte in a packed structure.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum UnitVolume_t: byte
    {
        UnitVolume_factory_default = 0x0,
        UnitVolume_cubicmeter = 0x1,
        UnitVolume_liter = 0x2,
        UnitVolume_hectoliter = 0x3,
        UnitVolume_gallon = 0x4,
        UnitVolume_barrel_usoil = 0x5,
        UnitVolume_megaliter = 0x6,
        UnitVolume_megagallon = 0x7,
        UnitVolume_acrefoot = 0x8,
        UnitVolume_cubicfeet = 0x9,
        UnitVolume_kilogallon = 0xa,
        UnitVolume_megacubicfeet = 0xb,
        UnitVolume_kilocubicfeet = 0xc,
        UnitVolume_kilocubicmeter = 0xd,
        UnitVolume_milliliter = 0xe,
        UnitVolume_barrel_uswine = 0xf,
        UnitVolume_barrel_usbeer = 0x10,
        UnitVolume_barrel_uk = 0x11,
        /// <summary>
        /// Equals the number of members above (0x12 = 18), so every valid code is below this value.
        /// </summary>
        UnitVolume_Count = 0x12,
    }
}
