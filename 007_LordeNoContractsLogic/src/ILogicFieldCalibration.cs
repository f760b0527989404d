/*
 * Groups profile correction, velocity calibrations, limits, multi-point calibration and analytics
 * correction under one edit state.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicFieldCalibration : IEditState
    {
        ILogicProfileCorrection ProfileCorrection { get; }
        ILogicVelocityCalibrations VelocityCalibrations { get; }
        ILogicFieldCalibrationLimits Limits { get; }
        ILogicMultiPointCalibration MultiPointCalibration { get; }
        ILogicAnalyticsCorrection AnalyticsCorrection { get; }
    }
}
