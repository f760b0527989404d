/*
 * One-byte stop-bit codes stored as indices: stopbits_1p5 is 2 and stopbits_2 is 3.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum com_stopbits_t: byte
    {
        stopbits_default = 0x0,
        stopbits_1 = 0x1,
        stopbits_1p5 = 0x2,
        stopbits_2 = 0x3,
        stopbits_count = 0x4,
    }
}
