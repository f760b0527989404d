/*
 * Byte codes for physical channel kinds; Level implicitly takes 0x02.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EPhysicalChannelType : byte
  {
    Ultrasonic = 0x00,
    Refractometer = 0x01,
    Level,
  }
}
