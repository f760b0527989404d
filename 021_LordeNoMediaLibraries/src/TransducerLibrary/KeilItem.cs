/*
 * Holds one transducer wedge record as plain internal auto-properties with no logic, so any unit,
 * range or meaning of a value comes from the code that fills it.
 */
namespace LordeNo.MediaLibraries.TransducerLibrary
{

  /// <summary>
  /// Item (internal class) holding the data of a transducer wedge
  /// </summary>
  internal class KeilItem
  {
    #region ItemProperties

    internal uint Descriptor { get; set; }
    internal double MaxLength_mm { get; set; }
    internal int MainFreqKHZ { get; set; }
    internal int MinFreqKHZ { get; set; }
    internal int MaxFreqKHZ { get; set; }
    internal double EinstrahlWinkel { get; set; }
    internal double SoundSpeedMIN_ms { get; set; }
    internal double SoundSpeedMAX_ms { get; set; }
    internal double Schallweg_mm { get; set; }
    internal double Kantenoffset_mm { get; set; }
    internal double Toleranz { get; set; }
    internal int MaterDESC { get; set; }
    internal int TempMIN { get; set; }
    internal int TempMAX { get; set; }
    internal double PiezoLength_mm { get; set; }
    internal int AddSensLaufzeit_ns { get; set; }
    internal int DefaultCableLength { get; set; }
    /// <summary>
    /// The array is handed out by reference, so a caller reading it shares the stored coefficients
    /// and can change them; it stays null until set.
    /// </summary>
    internal double[] CAlphaPolyKoeffs { get; set; }
    internal double[] KTvsSTKoeffs { get; set; }
    #endregion
  }
}
