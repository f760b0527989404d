/*
 * Device power supply variants by voltage, with Unknown as 0.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EPowerSupplyType
  {
    Unknown = 0,
    PowerSupply12VDC = 1,
    PowerSupply24VDC = 2,
    PowerSupply48VDC = 3,
    PowerSupply110to230VAC = 4
  }
}
