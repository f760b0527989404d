namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Byte-sized sub-mode for NoiseTrek measurement.
  /// </summary>
  public enum ENoiseTrekMode : byte
  {
    Manual = 0x00,
    Hybrid = 0x01,
    ParallelBeam = 0x02,
    // Kept for setups that still hold it; the setup view offers it only when already selected.
    eSdrMode = 0x03
  }
}
