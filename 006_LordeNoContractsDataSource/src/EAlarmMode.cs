namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Byte-sized alarm hold behaviour; the explicit values are what gets stored.
  /// </summary>
  public enum EAlarmMode : byte
  {
    NonHold = 0x00,
    HoldAWhile = 0x01,
    Hold = 0x02,
    // Alarm mode the data source code names but this enum lacked.
    ABS = 0x03,
  }
}
