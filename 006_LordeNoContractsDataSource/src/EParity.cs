/*
 * Serial parity choices: Default is 0, then None through Space as 1 to 5.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EParity
  {
    Default = 0,
    None = 1,
    Even = 2,
    Odd = 3,
    Mark = 4,
    Space = 5
  }
}
