/*
 * One numbered, named calibration sample with its start time, read-only reference and sample
 * values, and its conditions as pairs of logger column and value.
 */
namespace LordeNo.Contracts.DataSource
{
  using System;
  using System.Collections.Generic;

  using LordeNo.Contracts.Common;

  public interface IAnalyticCalibrationSample
  {
    int Number { get; }

    string Name { get; }

    DateTime Start { get; }

    IQualifiedReadOnlyFluxusProperty<double> ReferenceValue { get; }

    IQualifiedReadOnlyFluxusProperty<double> SampleValue { get; }

    IEnumerable<Tuple<ELoggerCol, double>> Conditions { get; }
  }
}
