/*
 * Monitoring phases reported by StartMonitoring, StopMonitoring and the change event.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum MonitoringMode
    {
        Starting,
        Running,
        Stopped,
    }
}
