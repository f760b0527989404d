namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Byte-sized validity of a logged value; zero is Undefined.
  /// </summary>
  public enum ELogValueState : byte
  {
    Undefined = 0x00,
    Valid = 0x01,
    Invalid = 0x02,
    NeverSet = 0x03,
    Unknown = 0x04,
    Frozen = 0x05,
    // Logged value above its range (stored as 1e35).
    Exceeding = 0x06,
  }
}
