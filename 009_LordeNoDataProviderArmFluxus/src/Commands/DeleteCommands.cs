/*
 * LoggerCommand sends an uncompressed frame in the Logger command group, built from its subcommand
 * and two arguments with no payload. It decodes the device's answer and maps the result to an
 * ArmFluxusResult, which goes to the completion callback. On each path through cancel, timeout and
 * OnResponseReceived, these overrides invoke the callback exactly once. DeleteLoggerCommand and
 * DeleteDataSetsCommand only fix the subcommand, to DeleteComplete and DeleteOldDatasets, so they
 * share all of this handling.
 */
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using System;

namespace LordeNo.DataProvider.ArmFluxus.Commands
{
    abstract class LoggerCommand : CommandBase
    {
        private readonly FluxusCommand m_Command;
        private readonly Action<ArmFluxusResult> m_CommandCompleted;

        public LoggerCommand(ITransport transport, FluxusSubCommand subCommand, Action<ArmFluxusResult> commandCompleted,
                            EFluxusArgument arg0 = EFluxusArgument.None, EFluxusArgument arg1 = EFluxusArgument.None)
            : base(transport, subCommand, arg0, arg1, FluxusCommandCompression.None)
        {
            // Every subclass belongs to the Logger group; only the subcommand and arguments vary.
            m_Command = FluxusCommand.Logger;

            m_CommandCompleted = commandCompleted;
        }

        protected override void OnExecute()
        {
            // The final null means the frame carries no custom payload.
            Transport.SendData(ArmFluxusCodec.EncodeCommand(FluxusCommandCompression.None, Command, SubCommand, Argument0, Argument1, null));
        }

        protected override void OnCanceled()
        {
            m_CommandCompleted(ArmFluxusResult.Canceled);
        }

        protected override void OnTimedOut()
        {
            m_CommandCompleted(ArmFluxusResult.Timeout);
        }

        protected override void OnResponseReceived(byte[] data)
        {
            FluxusResult result;
            EFluxusArgument argument;
            byte[] customData;
            ArmFluxusResult state = ArmFluxusCodec.DecodeAnswer(data, out result, out argument, out customData);
            // A decode failure is passed to the callback unchanged, and the device result mapping
            // is skipped.
            if (state != ArmFluxusResult.Success)
            {
                m_CommandCompleted(state);
                return;
            }

            switch (result)
            {
                case FluxusResult.Success:
                    // A successful answer must carry no custom data; any payload is reported as
                    // ProtocolViolation.
                    if (customData != null)
                    {
                        state = ArmFluxusResult.ProtocolViolation;
                    }
                    break;
                case FluxusResult.CannotDoThis:
                    state = ArmFluxusResult.UnsupportedState;
                    break;
                case FluxusResult.DeviceLocked:
                    state = ArmFluxusResult.DeviceLocked;
                    break;
                // Any other device result becomes Failure. The decoded argument is not used.
                default:
                    state = ArmFluxusResult.Failure;
                    break;
            }

            m_CommandCompleted(state);
        }

        public override FluxusCommand Command
        {
            get { return m_Command; }
        }
    }

    class DeleteLoggerCommand : LoggerCommand
    {
        public DeleteLoggerCommand(ITransport transport, Action<ArmFluxusResult> commandCompleted)
	        : base(transport, FluxusSubCommand.DeleteComplete, commandCompleted)
        {
        }
    }

    class DeleteDataSetsCommand : LoggerCommand
    {
        public DeleteDataSetsCommand(ITransport transport, Action<ArmFluxusResult> commandCompleted)
	        : base(transport, FluxusSubCommand.DeleteOldDatasets, commandCompleted)
        {
        }
    }

}
