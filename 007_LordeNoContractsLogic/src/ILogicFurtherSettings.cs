/*
 * Groups measurement performance, field calibration and miscellaneous settings under one edit
 * state.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicFurtherSettings : IEditState
    {
        ILogicMeasurementPerformance Performance { get; }
        ILogicFieldCalibration FieldCalibration { get; }
        ILogicMiscellaneous Miscellaneous { get; }
    }
}
