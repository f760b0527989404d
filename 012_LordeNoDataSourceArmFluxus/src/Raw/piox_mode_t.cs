/*
 * One-byte mode codes 0 to 2, with no Count member.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum piox_mode_t: byte
    {
        piox_none = 0x0,
        piox_s = 0x1,
        piox_mass_flow = 0x2,
    }
}
