/*
 * Holds one steam data set as plain settable properties: three coefficient containers and one
 * float range, with no validation or computation.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
  /// <summary>
  /// Internal datatype to store steam coefficients
  /// </summary>
  internal class SteamCoefficient : ISteamCoefficient
  {
    public ICoefficientsContainer BoilingTemp { get; set; }
    public float BoilingRange { get; set; }
    public ICoefficientsContainer VaporizationHeat { get; set; }
    public ICoefficientsContainer EnthalpyCorr { get; set; }
  }
}
