/*
 * Base for device commands that signal completion through one manual-reset event. Execute starts
 * the work through OnExecute. WaitUntilFinishedOrTimeout then blocks until Cancel, DataReceived or
 * TriggerTimeout runs its subclass hook and sets the event. The sub-command, both arguments and
 * the compression are fixed at construction.
 */
using System.Linq;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Commands;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using System;
using System.Threading;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal abstract class CommandBase : IDisposable
    {
        /// <summary>
        /// Starts unsignalled and is never reset here, so once it is set every later wait returns
        /// at once.
        /// </summary>
        protected readonly ManualResetEvent Evt = new ManualResetEvent(false);

        protected readonly ITransport Transport;
        private readonly FluxusSubCommand m_SubCommand;
        protected readonly EFluxusArgument Argument0;
        protected readonly EFluxusArgument Argument1;
        protected readonly FluxusCommandCompression Compression;
        protected abstract void OnExecute();
        protected abstract void OnCanceled();
        protected abstract void OnResponseReceived(byte[] data);
        protected abstract void OnTimedOut();

        public abstract FluxusCommand Command { get; }

        #region CON

        public CommandBase(ITransport transport, FluxusSubCommand subCommand, EFluxusArgument arg0 = 0, EFluxusArgument arg1 = 0, FluxusCommandCompression compression = FluxusCommandCompression.None)
        {
            Transport = transport;
            m_SubCommand = subCommand;

            Argument0 = arg0;
            Argument1 = arg1;

            Compression = compression;
        }

        #endregion

        #region METH

        public void Execute()
        {
            OnExecute();
        }

        public void Cancel()
        {
            s_Log.LogInformation(String.Format("Command {0} canceled", this));
            OnCanceled();

            Evt.Set();
        }

        /// <summary>
        /// The subclass handler runs before the event is set, so a released waiter sees the
        /// response already handled. The closed check keeps a response that arrives after Dispose
        /// from signalling a closed handle.
        /// </summary>
        public void DataReceived(byte[] data)
        {
            OnResponseReceived(data);
            if (!Evt.SafeWaitHandle.IsClosed)
            {
                Evt.Set();
            }
        }

        /// <summary>
        /// Waits with no time limit, so a timeout ends the wait only if TriggerTimeout is called
        /// from outside.
        /// </summary>
        public void WaitUntilFinishedOrTimeout()
        {
            Evt.WaitOne();
        }

        #endregion

        #region IREF

        public FluxusSubCommand SubCommand
        {
            get { return m_SubCommand; }
        }

        public override string ToString()
        {
            // Keeps the text after the last dot of the full type name, so "A.B.ReadCommand" gives
            // "ReadCommand".
            return GetType().ToString().Split(new[] { '.' }).Last();
        }

        #endregion

        #region IDISP

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                Evt.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Uses the same order as Cancel: log, let the subclass react, then release any waiter.
        /// </summary>
        public void TriggerTimeout()
        {
            s_Log.LogError(String.Format("Command {0} timed out", this));

            OnTimedOut();
            Evt.Set();
        }

        #region MEMBERS
        private readonly static Source s_Log = new Source("DataProvider.ArmFluxus.CommandBase");
        #endregion
    }
}
