/*
 * Byte codes for the measuring mode to start: TransitTime, FastFood or NoiseTrek.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EStartMeasureMode : byte
  {
    TransitTime = 0x00,
    FastFood = 0x01,
    NoiseTrek = 0x02
  }
}
