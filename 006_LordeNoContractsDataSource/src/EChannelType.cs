/*
 * Byte codes for channel kinds, read from IChannel.ChannelType and passed to IDataSet.AddChannel.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EChannelType : byte
  {
    Physical = 0x00,
    Calculation = 0x01,
    PathDiff = 0x02,
    Parameter = 0x03
  }
}
