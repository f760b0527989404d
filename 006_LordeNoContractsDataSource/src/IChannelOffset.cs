/*
 * A channel id paired with its qualified integer DtOffset_ps.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IChannelOffset
  {
    string ChannelId { get; }
    IQualifiedFluxusProperty<int> DtOffset_ps { get; }
  }
}
