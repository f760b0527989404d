/*
 * Where the transducer to use comes from; PathExchange implicitly takes 0x03.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum ETransducerSensorToUse : byte
  {
    AsFoundByDevice = 0x00,
    FromDeviceLibrary = 0x01,
    OtherTransducer = 0x02,
    PathExchange,
  }
}
