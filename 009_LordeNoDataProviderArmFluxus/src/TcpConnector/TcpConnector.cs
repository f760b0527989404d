/*
 * Connects a TcpClient to a host given either as an IP address literal or a host name,
 * synchronously or by starting an asynchronous connect; a string that parses as an address uses
 * the address overload, anything else goes to the name overload.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace TcpConnector
{
    // The TcpConnector works with IP-addresses as well as with host names.
    internal static class TcpConnector
    {
        internal static void ConnectToTcpEndpoint(TcpClient client, string host, int port)
        {
            IPAddress iPAddress;

            if (IPAddress.TryParse(host, out iPAddress))
            {
                client.Connect(iPAddress, port);
            }
            else
            {
                client.Connect(host, port);
            }
        }

        internal static IAsyncResult BeginConnectToTcpEndpoint(TcpClient client, string host, int port)
        {
            IPAddress iPAddress;

            // No callback or state is passed, so the caller must wait on the returned IAsyncResult
            // and finish with EndConnect.
            IAsyncResult asyncResult = IPAddress.TryParse(host, out iPAddress) ? client.BeginConnect(iPAddress, port, null, null) : client.BeginConnect(host, port, null, null);

            return asyncResult;
        }
    }
}
