/*
 * A channel id paired with its read-only ushort storage rate.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IChannelStorageRate
  {
    string ChannelId { get; }
    IQualifiedReadOnlyFluxusProperty<ushort> StorageRate { get; }
  }
}
