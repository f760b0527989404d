// Meter stand-in program, not a meter: a plain V25 meter stand-in on 127.0.0.1 for the line protocol of the RS232 live
// scan. Once it has read "MBSON" it sends the chunk lines handed to it over and over, one cycle every 100 ms, until it
// reads "MBSOFF" or the connection closes.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MeterStandIns
{
    public sealed class V25MeterStandIn : LoopbackServer
    {
        public V25MeterStandIn(int port, params string[] lines) : base(port)
        {
            Lines = lines;
        }

        public string[] Lines { get; private set; }

        protected override void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var received = new StringBuilder();
                bool streaming = false;
                try
                {
                    while (true)
                    {
                        while (stream.DataAvailable)
                        {
                            received.Append((char)stream.ReadByte());
                        }
                        string text = received.ToString();
                        if (text.EndsWith("MBSOFF")) streaming = false;
                        else if (text.EndsWith("MBSON")) streaming = true;

                        if (streaming)
                        {
                            byte[] cycle = Encoding.ASCII.GetBytes(string.Join("\r\n", Lines) + "\r\n");
                            stream.Write(cycle, 0, cycle.Length);
                        }
                        if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
