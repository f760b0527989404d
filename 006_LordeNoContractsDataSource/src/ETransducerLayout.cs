/*
 * Byte codes for transducer layout: unknown, reflex or direct.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ETransducerLayout : byte
  {
    Unknown = 0x00,
    Reflex = 0x01,
    Direct = 0x02
  }
}
