/*
 * Lists the connection and monitoring states, including two separate reasons monitoring can stop.
 */
namespace LordeNo.DataProvider.Modbus
{
    public enum EModusState
    {
        Connected
        , Disconnected
        , MonitoringStarting
        , MonitoringRunning
        , MonitoringStopped
        , MonitoringStoppedBecauseConnectionLost
        , MonitoringStoppedBecauseCTREnabled
    }
}
