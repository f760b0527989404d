using System;
using System.Net;
using System.Net.Sockets;

namespace TcpConnector
{
    internal static class TcpConnector
    {
        /// <summary>
        /// Connects to the given endpoint. If host contains an IP-Address it is used as it is. Otherwise the
        /// host is considered to be a Hostname. A DNS lookup is performed to get an IP-Address.
        /// </summary>
        internal static void ConnectToTcpEndpoint( TcpClient client, string host, int port )
        {
            IPAddress ip;
            var isIpV4Or6Adress = IPAddress.TryParse( host, out ip );

            if ( isIpV4Or6Adress )
            {
                client.Connect( ip, port );
            }
            else
            {
                client.Connect( host, port );
            }
        }

        /// <summary>
        /// Same address or host rule as ConnectToTcpEndpoint. The caller must finish the connect
        /// with client.EndConnect on the returned result.
        /// </summary>
        internal static IAsyncResult BeginConnectToTcpEndpoint( TcpClient client, string host, int port )
        {
            IPAddress ip;
            var isIpV4Or6Adress = IPAddress.TryParse( host, out ip );

            var async = isIpV4Or6Adress ? client.BeginConnect( ip, port, null, null ) : client.BeginConnect( host, port, null, null );
            return async;
        }
    }
}
