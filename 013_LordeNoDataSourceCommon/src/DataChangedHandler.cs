using LordeNo.Contracts.DataSource;

namespace LordeNo.DataSource.Common
{
  // handler to inform about data changed
  internal delegate void DataChangedHandler(EDeviceDataChangeAction action);
}
