/*
 * Serial data bit choices as ordinal codes, so DataBits8 is 3.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EDataBits
  {
    Default = 0,
    DataBits6 = 1,
    DataBits7 = 2,
    DataBits8 = 3
  }
}
