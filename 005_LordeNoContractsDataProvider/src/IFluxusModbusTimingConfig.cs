/*
 * Modbus read timeout and retry values, with a flag that enables the custom values.
 */
namespace LordeNo.Contracts.DataProvider
{
    public interface IFluxusModbusTimingConfig
    {
        bool UseCustomTimingSettings { get; }
        uint ReadTimeoutMilliseconds { get; }
        uint RetryCount { get; }
        uint WaitToRetryMilliseconds { get; }
    }
}
