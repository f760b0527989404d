/*
 * One-byte data-bits codes; the value is an index, so databits_8 is stored as 3, not 8.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum com_databits_t: byte
    {
        databits_default = 0x0,
        databits_6 = 0x1,
        databits_7 = 0x2,
        databits_8 = 0x3,
        databits_count = 0x4,
    }
}
