/*
 * Adds a wedge-type flag, a frequency and a validity flag to the base transducer fallback values,
 * as plain settable properties with no logic.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{ 
  /// <summary>
  /// Extended transducer fallback values
  /// </summary>
  internal class ExtendedTransducerFallbackValues : TransducerFallbackValues, IExtendedTransducerFallbackValues
  {
    public bool IsLambwave { get; set; }
    public double FrequencyHz { get; set; }
    public bool FallbackvaluesValid { get; set; }
  }
}
