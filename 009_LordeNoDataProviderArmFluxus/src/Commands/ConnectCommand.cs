/*
 * Opens the transport with the given connection settings and reports the outcome through a
 * callback taking a result and a connection state. OnExecute only calls Transport.Open, and the
 * outcome arrives later through Connected or Disconnected, each of which invokes the callback and
 * then signals Evt. Cancellation and timeout report Failure/Offline without signalling Evt here.
 * Any response frame is only logged as an error.
 */
using System;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataProvider.ConnectionSettings;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus.Commands
{
    class ConnectCommand : CommandBase
    {
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.ConnectCommand");

        private readonly IConnectionSettings m_Parameters;
        private readonly Action<ArmFluxusResult, EConnectionState> m_CommandCompleted;

        public ConnectCommand(ITransport transport, IConnectionSettings parameters, Action<ArmFluxusResult, EConnectionState> commandCompleted) 
            : base(transport, FluxusSubCommand.Connect, 0, 0, FluxusCommandCompression.None)
        {
            m_Parameters = parameters;
            m_CommandCompleted = commandCompleted;
        }

        protected override void OnExecute()
        {
            Transport.Open(m_Parameters);
        }

        protected override void OnCanceled()
        {
            m_CommandCompleted(ArmFluxusResult.Failure, EConnectionState.Offline);
        }

        protected override void OnResponseReceived(byte[] data)
        {
            // The callback is not invoked here, so a stray response does not complete the connect.
            s_Log.LogError("Unexpected Response received during connection");
        }

        protected override void OnTimedOut()
        {
            m_CommandCompleted(ArmFluxusResult.Failure, EConnectionState.Offline);
        }

        public void Connected()
        {
            m_CommandCompleted(ArmFluxusResult.Success, EConnectionState.Online);

            // Evt is signalled only after the callback has returned.
            Evt.Set();
        }

        public void Disconnected()
        {
            m_CommandCompleted(ArmFluxusResult.Failure, EConnectionState.Offline);

            Evt.Set();
        }

        public override FluxusCommand Command 
        { 
            get { return FluxusCommand.Connect; }
        }
    }
}
