/*
 * Connects a TcpClient, either blocking or by starting an asynchronous connect. A host that parses
 * as an IP address is passed as an IPAddress; any other host is passed as a name to resolve.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace TcpConnector
{
	internal static class TcpConnector
	{
		internal static void ConnectToTcpEndpoint (TcpClient client, string host, int port)
		{
			IPAddress addr;

			var ipHostIsAddress = IPAddress.TryParse (host, out addr);
			if (ipHostIsAddress) {
				client.Connect (addr, port);
			} else {
				client.Connect (host, port);
			}
		}

		internal static IAsyncResult BeginConnectToTcpEndpoint (TcpClient client, string host, int port)
		{
			IPAddress addr;

			var ipHostIsAddress = IPAddress.TryParse (host, out addr);
			var ar = ipHostIsAddress ?
				client.BeginConnect (addr, port, null, null) :
				client.BeginConnect (host, port, null, null);

			return ar;
		}
	}
}
