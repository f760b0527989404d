// Test helper: a TCP server on 127.0.0.1 (a free port) that serves each accepted connection on a task of its own; the
// meter stand-ins derive from it.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace LordeNo.Tests.DataProvider
{
    internal abstract class LoopbackServer : IDisposable
    {
        private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);

        protected LoopbackServer()
        {
            m_Listener.Start();
            Task.Run(AcceptLoop);
        }

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        public virtual void Dispose()
        {
            m_Listener.Stop();
        }

        protected virtual void Accepted(TcpClient client)
        {
        }

        protected abstract void Serve(TcpClient client);

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await m_Listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Accepted(client);
                var serve = Task.Run(() => Serve(client));
            }
        }
    }
}
