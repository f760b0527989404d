/*
 * Carries line-based ITransport traffic over a serial port. Open builds a new SerialPort from the
 * stored config on each call and Close disposes it and clears the field, so Open and Close may be
 * repeated as a pair. SendChar and ReadLine work only between them. Dispose releases a port still
 * held.
 */
namespace LordeNo.DataProvider.RS232
{
    using System;
    using System.IO.Ports;

    using GardeVik.Tools.TraceLog;

    using LordeNo.Contracts.DataProvider;

    /// <summary>The serial transport.</summary>
    public class SerialTransport : ITransport
    {
        private static readonly Source s_Log = new Source("DataProvider.RS232.RS232LiveReaderTransport");

        /// <summary>The data bits.</summary>
        private const int DataBits = 8;

        /// <summary>The m_ config.</summary>
        private IFluxusComConfig m_Config;

        /// <summary>The m_ serial port.</summary>
        private SerialPort m_SerialPort;

        /// <summary>Initializes a new instance of the <see cref="SerialTransport" /> class.</summary>
        /// <param name="config">The config.</param>
        /// <param name="bluetoothAddress">The bluetooth address.</param>
        public SerialTransport(IFluxusComConfig config, string bluetoothAddress = null)
        {
            m_Config = config;
        }

        #region ITransport

        /// <inheritdoc />
        public void Open()
        {
            s_Log.LogInformation(string.Format(
                    "Open - Port: {0} Baudrate: {1} Parity: {2} DataBits: {3} StopBits: {4}",
                    m_Config.Port,
                    m_Config.Baudrate,
                    m_Config.Parity,
                    DataBits,
                    m_Config.StopBits));

            // Data bits are fixed at 8 and the rest comes from the config; reads and writes give
            // up after 5000 ms, flow control is off and RTS stays raised while the port is open.
            m_SerialPort = new SerialPort(m_Config.Port, m_Config.Baudrate, m_Config.Parity, DataBits, m_Config.StopBits)
                               {
                                   ReadTimeout = 5000,
                                   WriteTimeout = 5000,
                                   Handshake = Handshake.None,
                                   RtsEnable = true,
                                   ReceivedBytesThreshold = 1
                               };

            // SerialPort.Open throws if the port does not exist or is already in use; the caller
            // decides how to report that.
            m_SerialPort.Open();
        }

        /// <inheritdoc />
        public void Close()
        {
            s_Log.LogInformation("Stop - Close Port " + m_SerialPort.PortName);
            m_SerialPort.Close();

            if (m_SerialPort != null)
            {
                // The field is cleared after disposal, so the next Open starts from a fresh port
                // and a later Dispose skips the port.
                m_SerialPort.Dispose();
                m_SerialPort = null;
            }
        }

        /// <inheritdoc />
        public void SendChar(char c)
        {
            // The char is written as a one-character string, encoded with the port's encoding,
            // which is ASCII unless changed.
            m_SerialPort.Write("" + c);
        }

        /// <inheritdoc />
        public string ReadLine()
        {
            // Blocks until the port's NewLine sequence, a line feed unless changed, arrives, and
            // returns the text before it; after 5000 ms without it a TimeoutException is thrown.
            return m_SerialPort.ReadLine();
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
            if (disposing && m_SerialPort != null)
            {
                // Closing is needed only while the port is still open.
                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.Close();
                }

                m_SerialPort.Dispose();
                m_SerialPort = null;
            }
        }

        #endregion
    }
}
