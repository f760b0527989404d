/*
 * Connection settings for ARM devices, adding a scan interval in milliseconds.
 */
namespace LordeNo.Contracts.DataProvider.ConnectionSettings
{
	public interface IArmConnectionSettings : IConnectionSettings
	{
        int ScanRateMilliseconds { get; }
    }
}
