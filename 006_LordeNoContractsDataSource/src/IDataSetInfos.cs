/*
 * Summary data of a data set: point count, start and end time, comment, retrigger count and point
 * format flags, plus read-only monitoring state and rate.
 */
namespace LordeNo.Contracts.DataSource
{
  using System;

  public interface IDataSetInfos
  {
    uint PointCount { get; set; }

    DateTime StartTime { get; set; }

    DateTime EndTime { get; set; }

    string Comment { get; set; }

    uint RetriggerCount { get; set; }

    bool IsPointsBinary { get; set; }

    bool HasFastFoodPoints { get; set; }

    bool HasBeenMonitored { get; }

    TimeSpan MonitoringRate { get; }
  }
}
