/*
 * One-byte status, values 0 to 2, held by sMRStatAndValBI_t.Status.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum eMRStatusBI_t: byte
    {
        tMRStatus_NA = 0x0,
        tMRStatus_VALID = 0x1,
        tMRStatus_INVALID = 0x2,
    }
}
