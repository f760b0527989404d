/*
 * One-byte parity codes 0 to 5; parity_count (6) is one past the last valid code.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum com_parity_t: byte
    {
        parity_default = 0x0,
        parity_none = 0x1,
        parity_even = 0x2,
        parity_odd = 0x3,
        parity_mark = 0x4,
        parity_space = 0x5,
        parity_count = 0x6,
    }
}
