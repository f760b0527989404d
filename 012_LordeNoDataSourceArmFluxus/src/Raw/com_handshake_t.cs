/*
 * One-byte handshake codes 0 to 2, with handshake_count (3) one past the last.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum com_handshake_t: byte
    {
        handshake_default = 0x0,
        handshake_none = 0x1,
        handshake_rtscts = 0x2,
        handshake_count = 0x3,
    }
}
