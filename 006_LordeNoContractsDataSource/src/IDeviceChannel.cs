/*
 * A device channel's id and whether it is a calculation channel.
 */
namespace LordeNo.Contracts.DataSource
{
  public interface IDeviceChannel
  {
    string Id { get; }

    bool IsCalculationChannel { get; }
  }
}
