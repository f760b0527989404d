/*
 * Names an alarm with its logger column and finds that alarm on a given channel.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IAlarmIdentifier
  {
    string Name { get; }
    IAlarm GetAlarm(IChannel channel);
    ELoggerCol LoggerCol { get; }
  }
}
