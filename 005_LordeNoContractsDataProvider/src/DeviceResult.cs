/*
 * Outcome passed to the completion callbacks of device and provider operations.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum DeviceResult
    {
        Success,
        Failure,
        Timeout,
        Canceled,
        DeviceLocked,
        UnsupportedState
    }
}
