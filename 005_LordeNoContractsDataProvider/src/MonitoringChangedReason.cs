/*
 * Reasons carried in MonitoringChangedEventArgs for a change in monitoring mode.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum MonitoringChangedReason
    {
        Intended,
        ConnectionLost,
        CRTEnabled,
        ByErrorCode,
    }
}
