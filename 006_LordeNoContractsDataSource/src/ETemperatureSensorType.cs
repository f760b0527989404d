/*
 * Temperature sensor types with implicit values: Pt100 is 0 and Pt1000 is 1.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ETemperatureSensorType
  {
    Pt100,
    Pt1000
  }
}
