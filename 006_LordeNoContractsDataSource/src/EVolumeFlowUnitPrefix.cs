/*
 * Prefix choices for volume flow units, from None as 0 to StdFlowStdVol as 3.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EVolumeFlowUnitPrefix
  {
    None = 0,
    NormFlow = 1,
    StdVol = 2,
    StdFlowStdVol = 3
  }
}
