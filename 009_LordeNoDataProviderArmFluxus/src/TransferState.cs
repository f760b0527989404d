/*
 * Base for one transfer that reports progress, completion and received data to a sink, and guards
 * against a missing answer with a one-shot timer. Subclasses call EnableTimeout after sending, and
 * DisableTimeout or CompleteTransfer once an answer arrives. If the timer fires first,
 * HandleTimeout logs and calls the subclass's TimedOut. Result, TransferLength and Transferred are
 * visible only through ITransferState. After disposal, the helpers that check disposal throw
 * ObjectDisposedException.
 */
using System;
using System.Threading;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal abstract class TransferState : ITransferState
    {
        #region CON

        protected TransferState(ITransferSink sink, int answerTimeout)
        {
            m_Sink = sink;
            // The timer is created without a due time, so nothing fires until EnableTimeout arms
            // it.
            m_Timeout = new Timer(HandleTimeout);
            m_AnswerTimeout = answerTimeout;
            // Interlocked increment of the shared counter gives each instance a distinct Id,
            // starting at 1, even when instances are created on several threads at once.
            m_Id = Interlocked.Increment(ref s_Id);
        }

        /// <summary>
        /// Runs only if Dispose was never called, and passes false so the timer is not touched from
        /// the finalizer.
        /// </summary>
        ~TransferState()
        {
            Dispose(false);
        }

        #endregion

        #region CONSTS

        protected const int ServerResponseTimeout = 30000;
        protected const int UsbReceiveTimeout = 5000;
        protected const int TcpReceiveTimeout = 15000;
        protected const int SendTimeout = 2000;

        #endregion

        #region METH

        public void Dispose()
        {
            lock (m_SyncRoot)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// The flag makes repeated calls do nothing, and only the explicit path disposes the timer.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (m_Disposed)
                return;

            m_Disposed = true;

            if (disposing)
            {
                m_Timeout.Dispose();
            }
        }

        protected abstract void SendData(byte[] data);

        protected abstract void Cancel();

        protected abstract void TimedOut();

        #endregion

        #region IREF

        public int Id
        {
            get { return m_Id; }
        }

        public int AnswerTimeout
        {
            get { return m_AnswerTimeout; }
            protected set { m_AnswerTimeout = value; }
        }

        TransferDirection ITransferState.Direction
        {
            get { return Direction; }
        }

        protected abstract TransferDirection Direction { get; }

        TransferResult ITransferState.Result
        {
            get { return m_Result; }
        }

        UInt32 ITransferState.TransferLength
        {
            get { return m_TransferLength; }
        }

        UInt32 ITransferState.Transferred
        {
            get { return m_Transferred; }
        }

        protected void ReportProgress(ITransferState state)
        {
            m_Sink.ReportProgress(state);
        }

        protected void ReportCompletion(ITransferState state)
        {
            m_Sink.ReportCompletion(state);
        }

        protected void DataReceived(byte[] data)
        {
            CheckDisposal();
            m_Sink.DataReceived(data);
        }

        protected void DisableTimeout()
        {
            CheckDisposal();
            m_Timeout.Change(Timeout.Infinite, Timeout.Infinite);
        }

        protected void EnableTimeout()
        {
            CheckDisposal();
            // The timer is armed for AnswerTimeout milliseconds with no period, so it fires at
            // most once per arming. It is not rearmed after CompleteTransfer, so a late call
            // cannot time out a finished transfer.
            if (!m_Completed)
                m_Timeout.Change(m_AnswerTimeout, Timeout.Infinite);
        }

        protected void CheckDisposal()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException("TransferState");
            }
        }

        /// <summary>
        /// Completed is set before the timer is stopped, so no later EnableTimeout can rearm it. On
        /// a disposed object DisableTimeout throws, and the sink then gets no completion.
        /// </summary>
        protected void CompleteTransfer(TransferResult result)
        {
            m_Result = result;
            m_Completed = true;

            DisableTimeout();
            ReportCompletion(this);
        }

        /// <summary>
        /// Runs on a timer thread-pool thread, possibly at the same time as the subclass's own
        /// work.
        /// </summary>
        private void HandleTimeout(object state)
        {
            s_Log.LogError(String.Format("Timeout in TransferState {0} ({1} s)", this, m_AnswerTimeout));
            TimedOut();
        }

        #endregion

        #region MEMBERS

        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.TransferState");

        private readonly Object m_SyncRoot = new object();

        protected readonly ITransferSink m_Sink;
        private readonly Timer m_Timeout;

        private TransferResult m_Result;

        private static int s_Id;

        protected UInt32 m_TransferLength;
        protected UInt32 m_Transferred;

        protected byte[] m_Data;

        protected int m_PacketNumber;

        protected int m_Offset;

        private int m_AnswerTimeout;

        private bool m_Disposed;
        private bool m_Completed;

        private readonly int m_Id;

        #endregion
    }
}
