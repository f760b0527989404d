namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Identifies a predefined example setup.
  /// </summary>
  public enum EExampleSetupInfo
  {
    HartOutput = 0,
    ModbusTempLinkages = 1,
    CurrentOutputOnPhys = 2,
    CurrentOutputOnCalc = 3
  }
}
