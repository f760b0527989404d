/*
 * Connection lifecycle states, with a separate state while data sets download.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum EConnectionState
    {
        Offline,
        Connecting,
        Online,
        Disconnecting,
        DownloadingDataSets,
    }
}
