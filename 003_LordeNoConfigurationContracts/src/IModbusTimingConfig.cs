/*
 * Modbus timing: a flag for custom values, then unsigned read timeout and retry wait in
 * milliseconds, and a retry count.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IModbusTimingConfig
	{
        bool UseCustomTimingSettings { get; set; }
        uint ReadTimeoutMilliseconds { get; set; }
        uint RetryCount { get; set; }
        uint WaitToRetryMilliseconds { get; set; }
        void Initialize(IModbusTimingConfig master);
	}
}
