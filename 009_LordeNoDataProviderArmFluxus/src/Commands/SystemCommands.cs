/*
 * Sends System-group commands that carry one argument and no payload, and reports a result plus a
 * calibration flag. SystemCommand encodes and sends the request, maps the decoded answer to an
 * ArmFluxusResult and passes CalibrationEnabled along with it. The subclasses differ only in
 * subcommand, argument and the flag value they override.
 */
using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus.Commands
{
    internal abstract class SystemCommand : CommandBase
    {
        #region interface IFluxusCommandData implementation
        public override FluxusCommand Command { get { return m_Command; } }
        #endregion

        #region overridden base class methods
        protected override void OnExecute()
        {
            var encodedCommand = ArmFluxusCodec.EncodeCommand(FluxusCommandCompression.None, m_Command, SubCommand, Argument0, 0, null);
            Transport.SendData(encodedCommand);
        }

        /// <summary>
        /// Cancel and timeout report the flag as false, regardless of CalibrationEnabled.
        /// </summary>
        protected override void OnCanceled() { m_CommandCompleted(ArmFluxusResult.Canceled, false); }

        protected override void OnTimedOut() { m_CommandCompleted(ArmFluxusResult.Timeout, false); }

        protected override void OnResponseReceived(byte[] data)
        {
            FluxusResult fluxusResult;
            EFluxusArgument resultAgument;
            byte[] blob;
            var result = ArmFluxusCodec.DecodeAnswer(data, out fluxusResult, out resultAgument, out blob);
            if (result != ArmFluxusResult.Success)
            {
                // Decode failures also report false, like cancel and timeout.
                m_CommandCompleted(result, false);
                return;
            }

            switch (fluxusResult)
            {
                case FluxusResult.Success:
                    // These commands expect an empty answer, so a successful reply that still
                    // carries a blob is reported as ProtocolViolation.
                    if (blob != null)
                        result = ArmFluxusResult.ProtocolViolation;
                    break;
                case FluxusResult.CannotDoThis:
                    result = ArmFluxusResult.UnsupportedState;
                    break;
                case FluxusResult.DeviceLocked:
                    result = ArmFluxusResult.DeviceLocked;
                    break;
                default:
                    result = ArmFluxusResult.Failure;
                    break;
            }

            // The subclass flag is passed on even when the result is UnsupportedState,
            // DeviceLocked, Failure or ProtocolViolation. Only cancel, timeout and decode failure
            // force false.
            m_CommandCompleted(result, CalibrationEnabled);
        }
        #endregion

        #region constructor/destructor
        public SystemCommand(ITransport transport, FluxusSubCommand subCommand, EFluxusArgument argument, System.Action<ArmFluxusResult, bool> commandCompleted)
            : base(transport, subCommand, argument, 0, FluxusCommandCompression.None)
        {
            m_Command = FluxusCommand.System;
            m_CommandCompleted = commandCompleted;
        }
        #endregion

        #region overridable members
        /// <summary>
        /// Defaults to true, which RestartDeviceCommand inherits.
        /// </summary>
        protected virtual bool CalibrationEnabled { get { return true; } }
        #endregion

        #region attributes
        private readonly FluxusCommand m_Command;
        private readonly System.Action<ArmFluxusResult, bool> m_CommandCompleted;
        #endregion
    }

    internal class StartCalibrationCommand : SystemCommand
    {
        /// <summary>
        /// Uses the same MeasureHold subcommand as StopCalibrationCommand. Only the argument, 43
        /// here, and the reported flag differ.
        /// </summary>
        public StartCalibrationCommand(ITransport transport, System.Action<ArmFluxusResult, bool> commandCompleted) 
            : base(transport, FluxusSubCommand.MeasureHold, (EFluxusArgument)(43), commandCompleted)
        {}
        protected override bool CalibrationEnabled { get { return true; } }
    }

    internal class StopCalibrationCommand : SystemCommand
    {
        public StopCalibrationCommand(ITransport transport, System.Action<ArmFluxusResult, bool> commandCompleted) 
            : base(transport, FluxusSubCommand.MeasureHold, (EFluxusArgument)(45), commandCompleted)
        {}
        /// <summary>
        /// Reports false after any decoded answer, so the caller sees calibration as off.
        /// </summary>
        protected override bool CalibrationEnabled { get { return false; } }
    }

    internal class RestartDeviceCommand : SystemCommand
    {
        /// <summary>
        /// Sends RestartDevice with argument 0 and reports the inherited flag value true.
        /// </summary>
        public RestartDeviceCommand(ITransport transport, System.Action<ArmFluxusResult, bool> commandCompleted) 
            : base(transport
                   , FluxusSubCommand.RestartDevice, 0
                   , commandCompleted)
        {}
    }
}
