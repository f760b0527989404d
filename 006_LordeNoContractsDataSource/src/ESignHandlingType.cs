/*
 * Byte codes for sign handling: keep, negate, or force positive or negative.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ESignHandlingType : byte
  {
    KeepSign = 0x00,
    NegateValue = 0x01,
    ForcePositiveValue = 0x02,
    ForceNegativeValue = 0x03
  }
}
