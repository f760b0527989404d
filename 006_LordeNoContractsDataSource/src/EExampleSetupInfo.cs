/*
 * Identifiers of example setups: feature examples 0 to 3, then the named setups 4 to 7.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EExampleSetupInfo
  {
    HartOutput = 0,
    ModbusTempLinkages = 1,
    CurrentOutputOnPhys = 2,
    CurrentOutputOnCalc = 3,
    // The built-in example setups.
    G721 = 4,
    F721 = 5,
    F704 = 6,
    G809 = 7,
  }
}
