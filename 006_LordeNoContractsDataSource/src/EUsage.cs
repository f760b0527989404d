namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Byte-sized three-state switch; the implicit zero keeps the factory default.
  /// </summary>
  public enum EUsage : byte
  {
    FactoryDefault,
    Off,
    On,
    // Automatic within the measurement (device usage value 3, EnumUsageAuto).
    InMeasurementAutomatic = 3,
  }
}
