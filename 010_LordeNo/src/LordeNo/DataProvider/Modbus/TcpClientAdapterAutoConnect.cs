/*
 * Wraps a TcpClient as a Modbus stream resource that connects lazily. Connect, Read and Write all
 * run through PerformSaveOperationOnOpenTcpCLient, which works under a shared lock. When no client
 * exists it opens one, waits up to 10 seconds, applies the cached timeouts and then runs the
 * operation. Any exception closes and drops the current client and is rethrown, so the next call
 * reconnects. Close sets a permanent flag that makes later operations throw IOException.
 * CancelCurrentOperation closes the socket without ending the adapter.
 */
using GardeVik.Tools.TraceLog;
using Modbus.IO;
using System;
using System.IO;
using System.Net.Sockets;

namespace LordeNo.DataProvider.Modbus
{
    using System;

    public class TcpClientAdapterAutoConnect : IStreamResource
    {
        public String HostName { get; private set; }
        public Int32 Port { get; private set; }
        /// <summary>
        /// Null until an operation connects, and set back to null after any failure, Close or
        /// CancelCurrentOperation.
        /// </summary>
        private TcpClient CurrentTcpClient;
        /// <summary>
        /// Once set by Close it is never cleared, so every later operation throws instead of
        /// reconnecting.
        /// </summary>
        private Boolean Closed = false;
        /// <summary>
        /// -1 equals InfiniteTimeout; the cached value is applied to the stream of each newly
        /// created client.
        /// </summary>
        private Int32 CachedReadTimeout { get; set; } = -1;
        private Int32 CachedWriteTimeout { get; set; } = -1;
        /// <summary>
        /// Serialises connecting, operations and timeout changes on the shared client.
        /// </summary>
        private object Lock = new object();

        public TcpClientAdapterAutoConnect(String hostName,
                                           Int32 port)
        {
            HostName = hostName;
            Port = port;
        }

        /// <summary>
        /// Forces a connection now instead of on the first read or write; throws IOException if
        /// closed or if the connect does not complete within 10 seconds.
        /// </summary>
        public void Connect()
        {
            PerformSaveOperationOnOpenTcpCLient((tcpClient) =>
            {
                return true;
            });
        }

        #region IStreamResource Members

        public Int32 InfiniteTimeout { get { return -1; } }

        public int ReadTimeout
        {
            get
            {
                return CachedReadTimeout;
            }
            set
            {
                // Unchanged values return without taking the lock, which a blocked read may be
                // holding.
                if (value == CachedReadTimeout)
                {
                    return;
                }

                lock (Lock)
                {
                    CachedReadTimeout = value;

                    // Without a client only the cache changes; the value is applied when the next
                    // connection is made.
                    if (CurrentTcpClient != null)
                    {
                        var stream = CurrentTcpClient.GetStream();
                        if (stream != null)
                        {
                            stream.ReadTimeout = value;
                        }
                    }
                }
            }
        }

        public int WriteTimeout
        {
            get
            {
                return CachedWriteTimeout;
            }
            set
            {
                if (value == CachedWriteTimeout)
                {
                    return;
                }

                lock (Lock)
                {
                    CachedWriteTimeout = value;

                    if (CurrentTcpClient != null)
                    {
                        var stream = CurrentTcpClient.GetStream();
                        if (stream != null)
                        {
                            stream.WriteTimeout = value;
                        }
                    }
                }
            }
        }

        public void DiscardInBuffer()
        {
            lock (Lock)
            {
                // Only an existing connection is flushed; no new connection is opened here.
                if (CurrentTcpClient != null)
                {
                    PerformSaveOperationOnOpenTcpCLient((tcpClient) =>
                    {
                        tcpClient.GetStream().Flush();
                    });
                }
            }
        }

        /// <summary>
        /// Connects first if needed; a failing read closes the client and rethrows, so the next
        /// call reconnects.
        /// </summary>
        public int Read(byte[] buffer,
                        int offset,
                        int count)
        {
            return PerformSaveOperationOnOpenTcpCLient((tcpClient) =>
            {
                return tcpClient.GetStream().Read(buffer,
                                                  offset,
                                                  count);
            });
        }

        public void Write(byte[] buffer,
                          int offset,
                          int count)
        {
            PerformSaveOperationOnOpenTcpCLient((tcpClient) =>
            {
                tcpClient.GetStream().Write(buffer,
                                            offset,
                                            count);
            });
        }

        #endregion IStreamResource Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                Close();
            }
        }

        /// <summary>
        /// Wraps an action without a result for the generic overload, so both share the same
        /// connect and error handling.
        /// </summary>
        public void PerformSaveOperationOnOpenTcpCLient(Action<TcpClient> action)
        {
            PerformSaveOperationOnOpenTcpCLient<bool>((tcpClient) =>
            {
                action(tcpClient);
                return true;
            });
        }

        public TResult PerformSaveOperationOnOpenTcpCLient<TResult>(Func<TcpClient, TResult> action)
        {
            lock (Lock)
            {
                try
                {
                    // A client is created only when none is current, which is how a dropped
                    // connection gets re-established.
                    if (CurrentTcpClient == null)
                    {
                        if (Closed)
                        {
                            throw new IOException("TCP connection closed");
                        }

                        s_Log.LogInformation("Modbus/TCP connecting to " + HostName + ":" + Port);

                        CurrentTcpClient = new TcpClient();

                        var secondsToWait = 10;

                        var waitHandle = TcpConnector.TcpConnector.BeginConnectToTcpEndpoint(CurrentTcpClient,
                                                                                             HostName,
                                                                                             Port);
                        // The caller blocks, with Lock held, for at most secondsToWait seconds.
                        var completed = waitHandle.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(secondsToWait));

                        if (!completed)
                        {
                            throw new IOException("Failed to connect within timeout.");
                        }

                        // Applies the cached timeouts, so values set while disconnected take
                        // effect on the new stream.
                        CurrentTcpClient.GetStream().ReadTimeout = ReadTimeout;
                        CurrentTcpClient.GetStream().WriteTimeout = WriteTimeout;

                        s_Log.LogInformation("Modbus/TCP connected.");
                    }

                    // Checked again because Close sets the flag without the lock and may have run
                    // while the connect was waiting.
                    if (Closed)
                    {
                        throw new IOException("TCP connection closed");
                    }

                    return action(CurrentTcpClient);
                }
                catch (Exception e)
                {
                    // After Close, errors from the closed socket are expected, so no warning is
                    // logged for them.
                    if (!Closed)
                    {
                        s_Log.LogWarning("Modbus/TCP problem: " + e.Message);
                    }

                    try
                    {
                        if (CurrentTcpClient != null)
                        {
                            CurrentTcpClient.Close();
                        }
                    }
                    catch (Exception ee)
                    {
                        s_Log.LogWarning(ee.ToString());
                    }
                    finally
                    {
                        // Clearing the field even when closing failed ensures the next operation
                        // starts a fresh connection.
                        CurrentTcpClient = null;
                    }

                    // Rethrows the original exception so the caller sees the actual I/O failure.
                    throw;
                }
            }
        }

        private static readonly Source s_Log = new Source("DataProvider.Modbus.Tcp");

        public void Close()
        {
            if (Closed)
            {
                return;
            }

            // Set before taking the lock so that an operation which then acquires the lock throws
            // instead of reconnecting.
            Closed = true;

            {
                // Closing the socket outside the lock makes a read or write blocked inside the
                // lock fail and release it, so the lock below need not wait for a timeout.
                var current = CurrentTcpClient;
                if (current != null)
                {
                    try
                    {
                        current.Close();
                    }
                    catch (Exception ee)
                    {
                        s_Log.LogWarning(ee.ToString() );
                    }
                }
            }

            // With the lock held, whatever client is current, possibly one connected meanwhile, is
            // closed and cleared.
            lock (Lock)
            {
                try
                {
                    if (CurrentTcpClient != null)
                    {
                        CurrentTcpClient.Close();
                    }
                }
                catch (Exception e)
                {
                s_Log.LogWarning(e.ToString() );
                }
                finally
                {
                    CurrentTcpClient = null;
                }
            }
            s_Log.LogInformation("Close - done.");
        }

        /// <summary>
        /// Breaks a blocking read or write by closing the socket outside the lock; unlike Close it
        /// leaves Closed false, so the next operation reconnects.
        /// </summary>
        public void CancelCurrentOperation()
        {
            var currentTcpClient = CurrentTcpClient;
            if(currentTcpClient == null)
            {
                return;
            }

            try
            {
                currentTcpClient.Close();
            }
            catch (Exception ee)
            {
                s_Log.LogWarning(ee.ToString() );
            }

            lock (Lock)
            {
                // Clears the field only if it still holds the client closed here; if the failed
                // operation was already followed by a reconnect, the new client is kept.
                if (CurrentTcpClient == currentTcpClient)
                {
                    CurrentTcpClient = null;
                }
            }
        }
    }
}
