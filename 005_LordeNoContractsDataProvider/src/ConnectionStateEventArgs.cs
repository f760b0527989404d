/*
 * Event payload for IDeviceControl.ConnectionStateChanged, holding the new connection state, which
 * is fixed at construction.
 */
namespace LordeNo.Contracts.DataProvider
{
    public class ConnectionStateEventArgs : System.EventArgs
    {
        public ConnectionStateEventArgs(EConnectionState connectionState)
        {
            ConnectionState = connectionState;
        }

        public EConnectionState ConnectionState { get; private set; }
    }
}
