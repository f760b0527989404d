/*
 * One data series of a data set: identifier, channel, logger column, GPP, unit, name extension, a
 * difference-series flag, and short and long descriptions.
 */
namespace LordeNo.Contracts.Logic
{
    using Common;
    using DataSource;

    public interface ILogicDataSeries
    {
        int Id { get; }
        IChannel Channel { get; }
        ELoggerCol LoggerColId { get; }
        GPP GPP { get; }
        IUnit Unit { get; }
        ESeriesNameExtension NameExtension { get; }
        bool IsDifferenceSeries { get; }

        string Description { get; }
        string LongDescription { get; }
    }
}
