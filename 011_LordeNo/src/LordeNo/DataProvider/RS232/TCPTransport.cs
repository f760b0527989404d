/*
 * Offers the same ITransport line interface over TCP. Open connects a fresh TcpClient through
 * TcpConnector and keeps its stream. ReadLine pulls chunks of up to 2048 bytes into a reused
 * buffer and splits them at line feeds, carrying leftover bytes and any partial line into the next
 * call. Close discards that buffered state.
 */
namespace LordeNo.DataProvider.RS232
{
    using System;
    using System.Net.Sockets;
    using System.Text;

    using GardeVik.Tools.TraceLog;

    using LordeNo.Contracts.DataProvider;

    /// <summary>The TCP transport.</summary>
    public class TCPTransport : ITransport
    {
        private static readonly Source s_Log = new Source("DataProvider.RS232.RS232LiveReaderTransport");

        /// <summary>The line terminator.</summary>
        private const byte LineTerminator = 0x0A;

        /// <summary>The IFluxusTcpConfig.</summary>
        private readonly IFluxusTcpConfig m_Config;

        /// <summary>The TcpClient object.</summary>
        private TcpClient m_TcpClient;

        /// <summary>Network stream.</summary>
        private NetworkStream m_Stream;

        /// <summary>The m_ buffer.</summary>
        private readonly byte[] m_Buffer;

        /// <summary>The m_ received bytes.</summary>
        private int m_ReceivedBytes;

        /// <summary>The m_ processed bytes.</summary>
        private int m_ProcessedBytes;

        /// <summary>The m_ line builder.</summary>
        private readonly StringBuilder m_LineBuilder;

        /// <summary>Initializes a new instance of the <see cref="TCPTransport"/> class.</summary>
        /// <param name="config">The config.</param>
        public TCPTransport(IFluxusTcpConfig config)
        {
            m_Config = config;
            // Bytes from m_ProcessedBytes up to m_ReceivedBytes have been received but not yet
            // consumed by ReadLine.
            m_Buffer = new byte[2048];
            m_ReceivedBytes = 0;
            m_ProcessedBytes = 0;
            m_LineBuilder = new StringBuilder();
        }

        #region ITransport

        /// <inheritdoc />
        public void Open()
        {
            // NoDelay sends each single-byte SendChar at once instead of batching it.
            m_TcpClient = new TcpClient
                              {
                                  NoDelay = true,
                                  ReceiveTimeout = 5000,
                                  SendTimeout = 5000
                              };

            TcpConnector.TcpConnector.ConnectToTcpEndpoint(m_TcpClient, m_Config.Host, m_Config.Port);

            m_Stream = m_TcpClient.GetStream();
        }
        
        /// <inheritdoc />
        public void Close()
        {
            if (m_TcpClient == null)
            {
                return;
            }

            // The unread buffer bytes and any partial line are discarded.
            m_ReceivedBytes = 0;
            m_ProcessedBytes = 0;
            m_LineBuilder.Clear();
            m_TcpClient.Close();
        }

        /// <inheritdoc />
        public void SendChar(char c)
        {
            // Convert.ToByte throws OverflowException for a char above 255, so only single-byte
            // characters can be sent.
            byte[] buffer = new[] { Convert.ToByte(c) };
            m_Stream.Write(buffer, 0, 1);
        }

        /// <inheritdoc />
        public string ReadLine()
        {
            while (true)
            {
                // The buffer is refilled from its start only once every received byte is consumed;
                // otherwise scanning resumes after the previous line.
                if (m_ProcessedBytes >= m_ReceivedBytes)
                {
                    m_ProcessedBytes = 0;

                    // read next bunch from tcp stream
                    try
                    {
                        m_ReceivedBytes = m_Stream.Read(m_Buffer, 0, m_Buffer.Length);
                    }
                    catch (Exception ex)
                    {
                        // Only an exact IOException, which is how NetworkStream reports a receive
                        // timeout, becomes TimeoutException, matching the serial transport; any
                        // other exception becomes InvalidOperationException.
                        if (ex.GetType() == typeof(System.IO.IOException))
                        {
                            throw new TimeoutException(@"The operation has timed out.", ex);
                        }

                        throw new InvalidOperationException(@"Operation is not valid due to the current state of the object.", ex);
                    }

                    // no data received..
                    if (m_ReceivedBytes == 0)
                    {
                        // A zero-byte read means the peer closed the connection, which is also
                        // reported as a timeout.
                        throw new TimeoutException();
                    }
                }

                for (int i = m_ProcessedBytes; i < m_ReceivedBytes; i++)
                {
                    byte tcpByte = m_Buffer[i];
                    // The counter advances before the terminator test, so the line feed itself is
                    // consumed. Example: for the buffer "AB\nC" the call returns "AB" with the
                    // counter at 3; the next call appends 'C' and then reads more bytes before it
                    // can end the line.
                    m_ProcessedBytes++;

                    // check for line terminating char..
                    if (LineTerminator == tcpByte)
                    {
                        string line = m_LineBuilder.ToString();
                        m_LineBuilder.Clear();
                        return line;
                    }

                    // Each byte becomes the char with the same code, so there is no multibyte
                    // decoding, and a carriage return before the line feed stays in the line.
                    char c = Convert.ToChar(m_Buffer[i]);
                    m_LineBuilder.Append(c);
                }
            }
        }

        #endregion

        #region IDisposable

        /// <summary>The dispose.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Called when [dispose].</summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing &&
                m_TcpClient != null)
            {
                // Disposal only closes the client and leaves the buffer state unchanged.
                m_TcpClient.Close();
            }
        }

        #endregion
    }
}
