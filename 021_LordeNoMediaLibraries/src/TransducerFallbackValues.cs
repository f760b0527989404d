using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
  /// <summary>
  /// Internal datatype to store properties of ultrasonic transducer
  /// Masks .Net BCL support for type cast, copy, count, etc.,  
  /// ensuring polymorphic behavior and easy merge of multiple transducer types of the same kind
  /// and leaving the class open to expansions.
  /// </summary>
  internal class TransducerFallbackValues : ITransducerFallbackValues
  {
    public uint TransDesc { get; set; }
    /// <summary>
    /// Unit suffixes mark the units: degrees here and nanoseconds for the tolerance; the other
    /// values carry no stated unit.
    /// </summary>
    public double PiezoAngle_deg { get; set; }
    public double SoundSpeedMin { get; set; }
    public double SoundSpeedMax { get; set; }
    public double SoundPathLength { get; set; }
    public double EdgeOffset { get; set; }
    /// <summary>
    /// Unsigned, so a tolerance can never be negative.
    /// </summary>
    public uint Tolerance_ns { get; set; }
  }
}
