/*
 * Storage type of a series' logged values, as IDataSeries.Type reports.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ELogValType : uint
  {
    Double64Bit = 0,
    Int32Bit = 1,
    Boolean8Bit = 2,
    Unknown = 3
  }
}
