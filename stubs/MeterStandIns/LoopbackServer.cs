// Meter stand-in program, base of the stand-ins: a TCP server on 127.0.0.1 (the port given, or a free port for 0)
// that serves each accepted connection on a task of its own and reads whole frames; the meter stand-ins derive from it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace MeterStandIns
{
    public abstract class LoopbackServer : IDisposable
    {
        private readonly TcpListener m_Listener;

        protected LoopbackServer(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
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

        protected static byte[] ReadExactly(Stream stream, int count)
        {
            var data = new byte[count];
            for (int offset = 0; offset < count;)
            {
                int read = stream.Read(data, offset, count - offset);
                if (read == 0) throw new IOException("closed");
                offset += read;
            }
            return data;
        }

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
