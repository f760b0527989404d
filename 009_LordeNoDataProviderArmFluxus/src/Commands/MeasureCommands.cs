/*
 * Mirrors LoggerCommand for the Measure command group. MeasureCommand encodes an uncompressed
 * frame with the subcommand and two arguments and no payload, and maps the decoded answer to an
 * ArmFluxusResult for the completion callback. It also logs every device-level failure. Each
 * subclass only chooses the subcommand. MeasureStartCommand sends WriteCurrentSetup and
 * MeasureStopCommand sends ReadCurrentSetup. ChangeFastFoodCommand also passes its two arguments
 * into the frame. The same Measure/subcommand pairs key the initial durations in
 * CommandDurationEstimator.
 */
using System;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus.Commands
{
    abstract class MeasureCommand : CommandBase
    {
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.CommandBase");

        private readonly FluxusCommand m_Command;
        private readonly Action<ArmFluxusResult> m_CommandCompleted;

        public MeasureCommand(ITransport transport, FluxusSubCommand subCommand, Action<ArmFluxusResult> commandCompleted,
                              EFluxusArgument arg0 = EFluxusArgument.None, EFluxusArgument arg1 = EFluxusArgument.None)
            : base(transport, subCommand, arg0, arg1, FluxusCommandCompression.None)
        {
            m_Command = FluxusCommand.Measure;
            m_CommandCompleted = commandCompleted;
        }

        protected override void OnExecute()
        {
            // Uses the field directly; it holds the same value the Command property returns.
            Transport.SendData(ArmFluxusCodec.EncodeCommand(FluxusCommandCompression.None, m_Command, SubCommand, Argument0, Argument1, null));
        }

        protected override void OnTimedOut()
        {
            m_CommandCompleted(ArmFluxusResult.Timeout);
        }

        protected override void OnCanceled()
        {
            m_CommandCompleted(ArmFluxusResult.Canceled);
        }

        protected override void OnResponseReceived(byte[] data)
        {
            FluxusResult result;
            EFluxusArgument argument;
            byte[] customData;
            ArmFluxusResult state = ArmFluxusCodec.DecodeAnswer(data, out result, out argument, out customData);
            // Decode failures return here before the logging below, so only device-level failures
            // are logged.
            if (state != ArmFluxusResult.Success)
            {
                m_CommandCompleted(state);
                return;
            }

            switch (result)
            {
                case FluxusResult.Success:
                    if (customData != null)
                    {
                        state = ArmFluxusResult.ProtocolViolation;
                    }
                    break;
                // The device refused the operation in its current state.
                case FluxusResult.CannotDoThis:
                    state = ArmFluxusResult.UnsupportedState;
                    break;
                case FluxusResult.DeviceLocked:
                    state = ArmFluxusResult.DeviceLocked;
                    break;
                default:
                    state = ArmFluxusResult.Failure;
                    break;
            }

            // Runs after mapping, so UnsupportedState, DeviceLocked, ProtocolViolation and Failure
            // are all logged before the callback.
            if (state != ArmFluxusResult.Success)
            {
                s_Log.LogInformation(string.Format("Command {0} failed with {1} ", this, state));
            }

            m_CommandCompleted(state);
        }

        public override FluxusCommand Command
        {
            get { return m_Command; }
        }
    }

    class MeasureStartCommand : MeasureCommand
    {
        public MeasureStartCommand(ITransport transport, Action<ArmFluxusResult> commandCompleted)
	        : base(transport, FluxusSubCommand.WriteCurrentSetup, commandCompleted)
        {
        }
    }

    class MeasureStopCommand : MeasureCommand
    {
        public MeasureStopCommand(ITransport transport, Action<ArmFluxusResult> commandCompleted)
	        : base(transport, FluxusSubCommand.ReadCurrentSetup, commandCompleted)
        {
        }
    }

    class MeasureHoldCommand : MeasureCommand
    {
        public MeasureHoldCommand(ITransport transport, Action<ArmFluxusResult> commandCompleted)
	        : base(transport, FluxusSubCommand.MeasureHold, commandCompleted)
        {
        }
    }

    class MeasureResumeCommand : MeasureCommand
    {
        public MeasureResumeCommand(ITransport transport, Action<ArmFluxusResult> commandCompleted)
	        : base(transport, FluxusSubCommand.MeasureResume, commandCompleted)
        {
        }
    }

    class ChangeFastFoodCommand : MeasureCommand
    {
        public ChangeFastFoodCommand(ITransport transport, Action<ArmFluxusResult> commandCompleted, EFluxusArgument channels, EFluxusArgument argument)
            : base(transport, FluxusSubCommand.ChangeFastFood, commandCompleted, channels, argument)
        {
        }
    }
}
