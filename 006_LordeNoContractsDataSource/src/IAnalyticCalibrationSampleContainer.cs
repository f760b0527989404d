/*
 * Groups the calibration samples of one measurement with its start, measuring point name and id,
 * physical channel, an optional user fluid and the correction in use.
 */
namespace LordeNo.Contracts.DataSource
{
  using System;
  using System.Collections.Generic;

  using LordeNo.Contracts.Common;

  public interface IAnalyticCalibrationSampleContainer
  {
    DateTime MeasurementStart { get; }
    string MeasurementPointName { get; }
    string MeasurementPointId { get; }
    string PhysicalChannel { get; }
    Optional<IUserFluid> Fluid { get; }
    IAnalyticsCorrection UsedCorrection { get; }
    IEnumerable<IAnalyticCalibrationSample> Samples { get; }
  }
}
