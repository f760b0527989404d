namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Front-end mode of the device; zero means unknown.
  /// </summary>
  public enum EFrontEndMode
  {
    Unknown = 0,
    Ap4x = 1,
    Ap51 = 2,
    Apl2 = 3,
    All5 = 4,
    Alh5 = 5,
    Apmx = 6,
    Aqua = 7,
    Ap54 = 8,
    // Front end the global setups check for.
    E1PAandTDC = 9,
  }
}
