/*
 * Interpolation choices: factory default as 0, linear or extended.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EInterpolationType
  {
    FactoryDefault = 0,
    Linear = 1,
    Extended = 2
  }
}
