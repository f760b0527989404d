/*
 * Serial stop bit choices as ordinal codes, so StopBits1point5 is 2, not a count.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EStopBits
  {
    Default = 0,
    StopBits1 = 1,
    StopBits1point5 = 2,
    StopBits2 = 3
  }
}
