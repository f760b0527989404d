/*
 * Byte codes 0x00 to 0x04 for the function an IAlarm uses.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EAlarmFunction : byte
  {
    Max = 0x00,
    Min = 0x01,
    Error = 0x02,
    InsideWindow = 0x03,
    OutsideWindow = 0x04
  }
}
