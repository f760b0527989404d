/*
 * Device-wide measuring modes reported through IMeasureInfos, separate from the per-channel modes.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum MeasureMode
    {
        Stopped,
        Running,
        Hold,
        SingleMeasurement
    }
}
