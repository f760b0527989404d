/*
 * Builds request-style commands that send a group and subcommand with no payload and hand back the
 * device's answer argument and blob. ReadCommand does the work: OnExecute encodes and sends the
 * request, and OnResponseReceived, OnCanceled and OnTimedOut each turn their outcome into a call
 * of the completion callback with a result, an argument and a byte array. The concrete classes
 * only set the group and subcommand, and for GetResultsCommand the first argument. Several reuse
 * one subcommand value under different groups, so the group is what tells those requests apart.
 */
using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus.Commands
{
    /// <summary>
    /// The callback must cope with argument 0 and a null blob. It gets these on cancel, timeout,
    /// decode failure and any unmapped device result.
    /// </summary>
    internal abstract class ReadCommand : CommandBase
    {
        #region interface IFluxusCommandData implementation
        public override FluxusCommand Command { get { return m_Command; } }
        #endregion

        #region overridden base class methods
        protected override void OnExecute()
        {
            // Only Argument0 is encoded. The second argument is always sent as 0 and the payload
            // as null, whatever arg1 the constructor received.
            var encodedCommand = ArmFluxusCodec.EncodeCommand(Compression, m_Command, SubCommand, Argument0, 0, null);
            Transport.SendData(encodedCommand);
        }

        protected override void OnCanceled() { m_CommandCompleted(ArmFluxusResult.Canceled, 0, null); }
        protected override void OnTimedOut() { m_CommandCompleted(ArmFluxusResult.Timeout, 0, null); }

        protected override void OnResponseReceived(byte[] data)
        {
            FluxusResult fluxusResult;
            EFluxusArgument resultAgument;
            byte[] blob;
            // A non-Success return ends here with argument 0 and no blob. The out values are only
            // looked at after a Success.
            var result = ArmFluxusCodec.DecodeAnswer(data, out fluxusResult, out resultAgument, out blob);
            if (result != ArmFluxusResult.Success)
            {
                m_CommandCompleted(result, 0, null);
                return;
            }

            switch (fluxusResult)
            {
                case FluxusResult.Success:
                    break;
                // CannotDoThis and DeviceLocked change only the result. The decoded argument and
                // blob still reach the callback, unlike in the default case.
                case FluxusResult.CannotDoThis:
                    result = ArmFluxusResult.UnsupportedState;
                    break;
                case FluxusResult.DeviceLocked:
                    result = ArmFluxusResult.DeviceLocked;
                    break;
                // Any other device code becomes Failure and discards the argument and blob, so
                // callers see no partial data.
                default:
                    result = ArmFluxusResult.Failure;
                    resultAgument = 0;
                    blob = null;
                    break;
            }

            m_CommandCompleted(result, resultAgument, blob);
        }
        #endregion

        #region constructor/destructor
        /// <summary>
        /// The group is stored here and exposed through Command. The base call takes the
        /// subcommand, arguments and compression.
        /// </summary>
        public ReadCommand(ITransport transport
                           , FluxusCommand command, FluxusSubCommand subCommand
                           , System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted
                           , FluxusCommandCompression compression = FluxusCommandCompression.None
                           , EFluxusArgument arg0 = 0, EFluxusArgument arg1 = 0) 
            : base(transport, subCommand, arg0, arg1, compression)
        {
            m_Command = command;
            m_CommandCompleted = commandCompleted;
        }
        #endregion


        #region attributes
        private readonly FluxusCommand m_Command;
        private readonly System.Action<ArmFluxusResult, EFluxusArgument, byte[]> m_CommandCompleted;
        #endregion
    }

    internal class ReadCurrentSetupCommand : ReadCommand
    {
        public ReadCurrentSetupCommand(ITransport transport
                                       , System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted)
            : base(transport
                   , FluxusCommand.Setup
                   , FluxusSubCommand.ReadCurrentSetup
                   , commandCompleted)
        {}
    }

    internal class ReadLoggerCommand : ReadCommand
    {
        public ReadLoggerCommand(ITransport transport
                                 , System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted)
            : base(transport
                   , FluxusCommand.Logger
                   , FluxusSubCommand.ReadCurrentSetup
                   , commandCompleted)
        {}
    }

    /// <summary>
    /// Shares the Logger group with ReadLoggerCommand and ReadLoggerInfoCommand and differs from
    /// them only by subcommand.
    /// </summary>
    internal class ReadSnapsCommand : ReadCommand
    {
        public ReadSnapsCommand(ITransport transport
                                , System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted)
            : base(transport
                   , FluxusCommand.Logger
                   , FluxusSubCommand.GetSnaps
                   , commandCompleted)
        {}
    }
    
    /// <summary>
    /// This is the only read that sets a first argument, fixed at 42. Compression None is written
    /// out because arg0 follows it positionally.
    /// </summary>
    internal class GetResultsCommand : ReadCommand
    {
        public GetResultsCommand(ITransport transport
                                 , System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted)
            : base(transport
                   , FluxusCommand.Measure
                   , FluxusSubCommand.GetResults
                   , commandCompleted
                   , FluxusCommandCompression.None, (EFluxusArgument)(42))
        {}
    }

    /// <summary>
    /// Sent in the Info group with the DeleteOldDatasets subcommand value. As with every
    /// ReadCommand, no payload is attached.
    /// </summary>
    internal class GetMeasureModeCommand : ReadCommand
    {
        public GetMeasureModeCommand(ITransport transport, System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted) 
            : base(transport
                   , FluxusCommand.Info
                   , FluxusSubCommand.DeleteOldDatasets
                   , commandCompleted)
        {}
    }

    /// <summary>
    /// ReadCurrentSetup is reused here under the Info group, and also by the Setup, Logger and
    /// DateTime reads. Only the group differs between them.
    /// </summary>
    internal class GetSerialNumberCommand : ReadCommand
    {
        public GetSerialNumberCommand(ITransport transport, System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted) 
            : base(transport
                   , FluxusCommand.Info
                   , FluxusSubCommand.ReadCurrentSetup
                   , commandCompleted)
        {}
    }

    internal class GetProgramProtectionCommand : ReadCommand
    {
        public GetProgramProtectionCommand(ITransport transport, System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted) 
            : base(transport
                   , FluxusCommand.Setup
                   , FluxusSubCommand.GetDeviceLock
                   , commandCompleted)
        {}
    }

    internal class GetDeviceTimeCommand : ReadCommand
    {
        public GetDeviceTimeCommand(ITransport transport, System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted)
            : base(transport
                   , FluxusCommand.DateTime
                   , FluxusSubCommand.ReadCurrentSetup
                   , commandCompleted)
        {}
    }

    internal class ReadLoggerInfoCommand : ReadCommand
    {
        public ReadLoggerInfoCommand(ITransport transport
                                     , System.Action<ArmFluxusResult, EFluxusArgument, byte[]> commandCompleted)
            : base(transport
                   , FluxusCommand.Logger
                   , FluxusSubCommand.Info
                   , commandCompleted)
        {}
    }
}
