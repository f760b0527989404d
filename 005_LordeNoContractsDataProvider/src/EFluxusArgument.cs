/*
 * Byte-sized command arguments. Each channel value is its ASCII letter, so ChannelA is 0x41, and
 * None is zero.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum EFluxusArgument : byte
    {
        None = (byte)0x00,
        All = (byte)0x2A, // *
        ChannelA = (byte)'A',
        ChannelB = (byte)'B',
        ChannelC = (byte)'C',
        ChannelD = (byte)'D',
        ChannelY = (byte)'Y',
        ChannelZ = (byte)'Z',
        On = 0x2B,
        Off = 0x2D,
        Start_1 = 0x01,
        Stop_2 = 0x02
    }
}
