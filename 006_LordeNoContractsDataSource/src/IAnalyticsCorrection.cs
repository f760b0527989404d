/*
 * Settings of an analytic correction: two sound speed calibration coefficients, a bounded result
 * offset and an EUsage switch.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IAnalyticsCorrection
  {
    IQualifiedFluxusProperty<double> SoundspeedCalibrationCoeff0 { get; }

    IQualifiedFluxusProperty<double> SoundspeedCalibrationCoeff1 { get; }

    IBoundedFluxusProperty<double> ResultOffset { get; }

    IFluxusProperty<EUsage> UsageEnum { get; }
  }
}
