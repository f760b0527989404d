/*
 * Process output kinds; members from ClampOn on take implicit values 7 to 12, ending with Mass.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EProcessOutputType
  {
    Unknown = 0,
    CurrentLoop = 1,
    Voltage = 2,
    Frequency = 3,
    Binary = 4,
    FieldBus = 5,
    BinaryCombi = 6,
    ClampOn,
    Temperature,
    Pressure,
    AnalyticValue,
    Energy,
    Mass,
  }
}
