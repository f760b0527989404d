/*
 * One-byte serial baud-rate codes, with baudrate_default at 0 and baudrate_count (17) one past the
 * last valid code.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum com_baudrate_t: byte
    {
        baudrate_default = 0x0,
        baudrate_50 = 0x1,
        baudrate_110 = 0x2,
        baudrate_150 = 0x3,
        baudrate_300 = 0x4,
        baudrate_1200 = 0x5,
        baudrate_2400 = 0x6,
        baudrate_4800 = 0x7,
        /// <summary>
        /// The stored value is an index, not the rate: (int)baudrate_9600 is 8, so casting a member
        /// does not yield its rate.
        /// </summary>
        baudrate_9600 = 0x8,
        baudrate_19200 = 0x9,
        baudrate_38400 = 0xa,
        baudrate_57600 = 0xb,
        baudrate_76800 = 0xc,
        baudrate_115200 = 0xd,
        baudrate_230400 = 0xe,
        baudrate_460800 = 0xf,
        baudrate_500000 = 0x10,
        baudrate_count = 0x11,
    }
}
