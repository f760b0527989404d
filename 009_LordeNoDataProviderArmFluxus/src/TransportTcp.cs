using System;
using System.Net.Sockets;
using System.Threading;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.DataProvider.ArmFluxus.Contracts;

namespace LordeNo.DataProvider.ArmFluxus
{
    /// <summary>
    /// Provides the low level TCP transport logic.
    /// </summary>
    public sealed class TransportTcp : ITransport, IAsynchronousPhysicalTransport, ITransferSink, IDisposable
    {
        #region Private constants

        /// <summary>
        /// The same value is reported as both SendSpeed and ReceiveSpeed.
        /// </summary>
        private const Int32 TransferSpeed = 1400000;

        #endregion

        #region Private data members

        private Boolean m_Disposed;
        /// <summary>
        /// Serialises the I/O callbacks, ReportCompletion, DataReceived, ReportTimeout and Dispose.
        /// Monitor locks are reentrant, so Close can run from callbacks that already hold this
        /// lock.
        /// </summary>
        private readonly Object m_SyncRoot;
        private ITransportSink m_Sink;
        private IFluxusTcpConfig m_TransportTcpParameters;
        private TcpClient m_Device;
        private IAsynchronousPhysicalTransportSink m_SendTransfer;
        private IAsynchronousPhysicalTransportSink m_ReceiveTransfer;

        private static readonly GardeVik.Tools.TraceLog.Source s_Log =
            new GardeVik.Tools.TraceLog.Source("TransportTcp");

        #endregion

        #region Constructor, destructor

        public TransportTcp()
            : base()
        {
            m_SyncRoot = new Object();
        }

        /// <summary>
        /// Passes false so no Close runs from the finalizer. By then the TcpClient and the sinks
        /// may already have been finalized.
        /// </summary>
        ~TransportTcp()
        {
            Dispose(false);
        }

        #endregion

        #region Private methods

        private void Dispose(Boolean disposing)
        {
            // Two callers can both pass this unlocked check. Close swaps its fields to null, so
            // the second call finds nothing to close and reports nothing.
            if (m_Disposed) return;

            lock (m_SyncRoot)
            {
                // Set before Close so that any ITransport call made from the sink's Disconnected
                // handler throws ObjectDisposedException.
                m_Disposed = true;

                if (disposing)
                {
                    Close(DisconnectReason.Intended);
                }
            }
        }

        #endregion Private methods

        #region Private methods

        /// <summary>
        /// Handles the completion of the TCP packet send operation.
        /// </summary>
        /// <param name="ar">
        /// Completion status of the send operation.
        /// </param>
        private void OnPacketSent(IAsyncResult ar)
        {
            lock (m_SyncRoot)
            {
                /* Drop out silently if we are not connected */
                if (m_Device == null) return;

                // AsyncState is the tuple built in BeginSendPacket. The size reported below is the
                // requested byte count: EndWrite on a NetworkStream either writes everything or
                // throws.
                Tuple<NetworkStream, Int32> state =
                    (Tuple<NetworkStream, Int32>)ar.AsyncState;

                var stream =
                    state.Item1;

                var size =
                    state.Item2;

                /* If we fail to send the packet, abandon the connection to
                   the user device and bail out silently. */
                try
                {
                    // A write aborted by Close surfaces here as an exception, and
                    // GetDisconnectReason maps it to Intended.
                    stream.EndWrite(ar);
                }
                catch (Exception ex)
                {
                    var value =
                        GetDisconnectReason(ex);

                    Close(value);
                    return;
                }

                IAsynchronousPhysicalTransportSink transfer =
                    m_SendTransfer;

                // A null slot means ReportCompletion already released the send transfer, so the
                // written bytes go unreported.
                if (transfer == null) return;

                transfer.PacketSent(size);
            }
        }

        /// <summary>
        /// Handles the completion of the TCP packet receive operation.
        /// </summary>
        /// <param name="ar">
        /// Completion status of the receive operation.
        /// </param>
        private void OnPacketReceived(IAsyncResult ar)
        {
            lock (m_SyncRoot)
            {
                /* If the connection is not there anymore, return silently */
                if (m_Device == null) return;

                // EndRead uses the stream captured when the read began, not the current device's
                // stream.
                Tuple<NetworkStream, TcpClient> state =
                    (Tuple<NetworkStream, TcpClient>)ar.AsyncState;

                NetworkStream stream =
                    state.Item1;

                // A read posted on a client that has since been replaced is finished and dropped.
                if (!Object.ReferenceEquals(state.Item2, m_Device))
                {
                    try { stream.EndRead(ar); } catch (Exception) { }
                    return;
                }

                Int32 bytesRead = 0;

                try
                {
                    bytesRead = stream.EndRead(ar);
                }
                catch (Exception ex)
                {
                    var value =
                        GetDisconnectReason(ex);
                    
                    Close(value);

                    return;
                }

                // Zero bytes means the peer shut the connection down gracefully.
                if (bytesRead == 0)
                {
                    Close(DisconnectReason.ClosedByDevice);

                    return;
                }

                IAsynchronousPhysicalTransportSink transfer =
                    m_ReceiveTransfer;

                if (transfer == null)
                {
                    s_Log.LogError($"The ReceiveTransfer state vanished while packets were still processed");

                    return;
                }

                // bytesRead can be smaller than the requested size. The transfer decides whether
                // to read again.
                transfer.PacketReceived(bytesRead);
            }
        }

        /// <summary>
        /// Checks if the object has been disposed. If it has,
        /// an <i>ObjectDisposedException</i> is throws.
        /// </summary>
        private void CheckDisposal()
        {
            if (m_Disposed)
                throw new ObjectDisposedException("TransportTcp");
        }

        /// <summary>
        /// Closes the current connection and reports this to the 
        /// connection user using the specified reason.
        /// </summary>
        internal void Close(DisconnectReason reason)
        {
            // Each field is swapped to null atomically. Only the caller that gets a non-null
            // device logs, closes and raises Disconnected, and the receive transfer is disposed at
            // most once.
            TcpClient device =
                Interlocked.Exchange(ref m_Device, null);

            IAsynchronousPhysicalTransportSink mReceive =
                Interlocked.Exchange(ref m_ReceiveTransfer, null);

            if (device != null)
            {
                if (reason == DisconnectReason.Intended)
                    s_Log.LogInformation($"Close with reason {reason}.");
                else
                    s_Log.LogError($"Close with reason {reason}.");


                // GetStream throws on a client that is not connected, hence the check.
                if (device.Connected)
                {
                    device
                        .GetStream()
                        .Close();
                }

                device.Close();

                // When Close runs from an I/O callback, Disconnected is raised while m_SyncRoot is
                // held.
                ITransportSink sink = m_Sink;

                if (sink != null)
                {
                    sink.Disconnected(reason);
                }
            }

            if (mReceive != null)
            {
                (mReceive as AsynchronousTransferState)
                    .Dispose();
            }
        }

        /// <summary>
        /// Determines the disconnect reason from the specified exception.
        /// </summary>
        /// <param name="ex">
        /// A SocketException instance to return the proper reason for.
        /// </param>
        /// <returns>
        /// The disconnect reason corresponding to the specified exception.
        /// </returns>
        private static DisconnectReason GetDisconnectReason(Exception ex)
        {
            // Intended is also the result when no SocketException is found, for example an
            // ObjectDisposedException from EndRead after Close. Such failures close quietly.
            DisconnectReason reason =
                DisconnectReason.Intended;

            /* Unpack the exception if needed */
            SocketException nEx = 
                ex as SocketException;
         
            // NetworkStream reports socket errors as an IOException wrapping the SocketException.
            if (nEx == null && ex.InnerException != null)
                nEx = ex.InnerException as SocketException;

            /* Determine the reason */
            if (nEx != null)
            {
                switch (nEx.ErrorCode)
                {
                    // These codes arise when this side closes the socket under a pending call, so
                    // they count as an intended close.
                    case 10004: // WinSock Interrupted call
                    case 10038: // WinSock Invalid socket
                    case 995:   // Operation aborted
                        reason =
                            DisconnectReason.Intended;
                        break;

                    case 10054: // WinSock Connection reset by peer
                    case 10061: // WinSock Connection refused
                        reason =
                            DisconnectReason.ClosedByDevice;
                        break;

                    // Any other socket error counts as losing the device.
                    default: // Unexpected
                        reason =
                            DisconnectReason.DeviceLost;
                        break;
                }
            }

            return reason;
        }

        #endregion Private methods

        #region ITransport Members

        /// <summary>
        /// Only one sink is held, and a later Bind replaces it.
        /// </summary>
        void ITransport.Bind(ITransportSink sink)
        {
            m_Sink = sink;
        }

        void ITransport.Unbind()
        {
            m_Sink = null;
        }

        void ITransport.Open(IConnectionSettings parameters)
        {
            /* Verify object state, torch the object outside of the lock */
            CheckDisposal();

            /* Check the argument */
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            // Settings must implement IArmTcpSettings with a non-null TcpConfig; anything else
            // throws ArgumentException.
            IArmTcpSettings tcpSettings = parameters as IArmTcpSettings;

            m_TransportTcpParameters = tcpSettings != null ? tcpSettings.TcpConfig : null;

            if (m_TransportTcpParameters == null)
            {
                throw new ArgumentException
                    ("Transport TCP only accepts TransportTcpParameters!",
                     "parameters");
            }

            /* Create a device object outside the lock */
            TcpClient device =
                new TcpClient();

            /* Let a candidate device object win the race. */
            TcpClient prevDevice =
                Interlocked.Exchange(ref m_Device, device);

            // The previous client is closed without Disconnected being raised, and its receive
            // transfer is disposed.
            if (prevDevice != null)
            {
                prevDevice.Close();
            }

            IAsynchronousPhysicalTransportSink prevReceive =
                Interlocked.Exchange(ref m_ReceiveTransfer, null);

            if (prevReceive != null)
            {
                (prevReceive as AsynchronousTransferState)
                    .Dispose();
            }

            /* Connect to the specified IP endpoint */
            try
            {
                TcpConnector.TcpConnector.ConnectToTcpEndpoint
                    (device,
                     m_TransportTcpParameters.Host,
                     m_TransportTcpParameters.Port);
            }
            catch (Exception)
            {
                // A failed connect is not thrown. Close finds the new client in m_Device and
                // reports Disconnected(DeviceLost) instead, and Connected is never raised.
                Close(DisconnectReason.DeviceLost);
                return;
            }

            /* Replace/create a receiving transfer */
            m_ReceiveTransfer = new ReceiveTransferStateTcp(this, this, 30000);

            // The first read is posted before Connected is raised, so data arriving at once
            // already has a reader.
            m_ReceiveTransfer.ReceiveData();

            if (m_Sink != null)
            {
                m_Sink.Connected();
            }
        }

        void ITransport.Close()
        {
            /* Verify object state, torch the object outside of the lock */
            CheckDisposal();

            Close(DisconnectReason.Intended);
        }

        ITransferState ITransport.SendData(Byte[] data)
        {
            /* Verify object state, torch the object outside of the lock */
            CheckDisposal();

            /* Prepare a new transfer */
            SendTransferStateTcp transfer =
                new SendTransferStateTcp(this, this, 2000);

            /* Let the transfer promote itself to the current one */
            IAsynchronousPhysicalTransportSink curTransfer =
                Interlocked.CompareExchange(ref m_SendTransfer, transfer, null);

            // Only one send may be in flight. A call made while another transfer holds the slot
            // sends nothing and returns null.
            if (curTransfer != null)
            {
                transfer.Dispose();
                return null;
            }

            /* Send the data */
            ((IAsynchronousPhysicalTransportSink)transfer).SendData(data);

            // The slot stays occupied until ReportCompletion clears it.
            return transfer;
        }

        public void Cancel()
        {

        }

        Int32 ITransport.SendSpeed
        {
            get { return TransferSpeed; }
        }

        Int32 ITransport.ReceiveSpeed
        {
            get { return TransferSpeed; }
        }

        #endregion ITransport Members

        #region IAsynchronousPhysicalTransport Members

        void IAsynchronousPhysicalTransport.BeginSendPacket
            (Byte[] packet, Int32 offset, Int32 size)
        {

            // m_Device is read without the lock. A null device or packet is ignored without any
            // report.
            TcpClient device = m_Device;

            if (device == null)
            {  
                return;
            }

            if (packet == null)
            {  
                return;
            }

            try
            {
                NetworkStream stream =
                    device.GetStream();

                stream.BeginWrite
                    (packet,
                     offset,
                     size,
                     OnPacketSent,
                     Tuple.Create(stream, size));
            }
            catch (Exception ex)
            {
                s_Log.LogError($"BeginSendPacket exception caught {ex.Message}");
                // Failures starting the write (for example GetStream on a closed client) end the
                // connection as DeviceLost.
                Close(DisconnectReason.DeviceLost);
            }
        }

        void IAsynchronousPhysicalTransport.BeginReceivePacket
            (Byte[] packet, Int32 offset, Int32 size)
        {

            TcpClient device = m_Device;

            if (device == null)
            {
                // A missing device or packet is only logged; no read is posted.
                s_Log.LogError($"The device was already null whereas a TCP package droped in");

                return;
            }

            if (packet == null)
            {
                s_Log.LogError("The received packet should not be null");

                return;
            }

            try
            {
                NetworkStream stream =
                    device.GetStream();

                stream.BeginRead
                    (packet,
                     offset,
                     size,
                     OnPacketReceived,
                     Tuple.Create(stream, device));
            }
            catch (Exception ex)
            {
                s_Log.LogError($"BeginReceivePacket exception caught {ex.Message}");
                Close(DisconnectReason.DeviceLost);
            }
        }

        #endregion IAsynchronousPhysicalTransport Members

        #region ITransferSink Members

        void ITransferSink.ReportProgress(ITransferState state)
        {
            // Progress is forwarded only for the current send or receive transfer, and this check
            // runs without the lock.
            if (!Object.ReferenceEquals(state, m_SendTransfer) && 
                !Object.ReferenceEquals(state, m_ReceiveTransfer))
            {
                 s_Log.LogCritical($"Wrong connectionState: {state}");
                return;
            }

            ITransportSink sink = m_Sink;

            if (sink == null)
            {
                s_Log.LogError($"m_Sink == null");

                return;
            }

            sink.ReportProgress(state);
        }

        void ITransferSink.ReportCompletion(ITransferState state)
        {
            ITransportSink sink;

            lock (m_SyncRoot)
            {
                sink = m_Sink;

                var transfer =
                    state as IAsynchronousPhysicalTransportSink;

                /* If the completed transfer matches the send transfer, 
                   we try to set it to null */
                var curTransfer = 
                    Interlocked.CompareExchange(ref m_SendTransfer, null, transfer);

                // CompareExchange returns the previous slot value. Equality means the send slot
                // held this transfer and is now null.
                if (Object.ReferenceEquals(transfer, curTransfer))
                {
                    /* Make sure that the receive transfer is queued for receiving data. */
                    IAsynchronousPhysicalTransportSink rTransfer = m_ReceiveTransfer;
                    
                    if (rTransfer == null) return;

                    // After a send completes, the receive transfer is re-armed to wait for the
                    // reply.
                    rTransfer.AwaitData();
                }
                else
                {                
                    /* Oops. There was an unexpected mismatch, so we seem to have
                       the wrong state here. Let's create a new receive transfer state. */
                    IAsynchronousPhysicalTransportSink newTransfer = 
                        new ReceiveTransferStateTcp(this, this, 30000);
                            
                    /* By some coincidence, we still may not be able to replace
                       the receive state, because another thread sneaks in...*/
                    curTransfer = 
                        Interlocked.CompareExchange(ref m_ReceiveTransfer, newTransfer, transfer);

                    // Close or another thread has already changed the slot. The stray completion
                    // is dropped and the sink is not told.
                    if (!Object.ReferenceEquals(transfer, curTransfer)) 
                    {
                        s_Log.LogCritical($"Stray transfer with ID: {(state as TransferState).Id}");

                        return;
                    }
                            
                    /* Receive any pending data. */
                    newTransfer.ReceiveData();
                }
            }

            // The sink is called outside the lock, so its handler may start the next SendData.
            if (sink != null)
            {
                sink.ReportCompletion(state);
            }
        }

        void ITransferSink.DataReceived(Byte[] data)
        {
            ITransportSink sink;

            lock (m_SyncRoot)
            {
                sink = m_Sink;

                if (sink == null) return;

                // Called under the lock, so deliveries are serialised with the I/O callbacks while
                // the handler runs.
                sink.DataReceived(data);
            }
        }

        #endregion ITransferSink Members

        #region Timeout

        public void ReportTimeout()
        {
            ITransportSink sink;

            lock (m_SyncRoot)
            {
                sink = m_Sink;

                if (sink == null) return;

                // Also raised under the lock, in order with the other sink notifications.
                sink.ReportTimeout();
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion // IDisposable Members
    }
}
