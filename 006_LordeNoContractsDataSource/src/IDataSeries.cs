/*
 * One logged series: its id, channel, logger column, unit, value type and name extension.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IDataSeries
  {
    short Id { get; }

    IChannel Channel { get; }

    ELoggerCol LoggerColId { get; }

    IUnit Unit { get; }

    ELogValType Type { get; }

    ESeriesNameExtension NameExtension { get; }
  }
}
