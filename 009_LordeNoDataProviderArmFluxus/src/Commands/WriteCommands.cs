/*
 * Sends commands that carry a payload to the device and report only an ArmFluxusResult.
 * WriteCommand encodes the group, subcommand, both arguments and the stored byte array with the
 * chosen compression. It then maps the decoded answer to a result, dropping any argument or blob
 * the device returns. The subclasses set group, subcommand, compression and arguments. Setup,
 * device time and firmware all use WriteCurrentSetup and are told apart only by their group.
 */
using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus.Commands
{
    internal abstract class WriteCommand : CommandBase
    {
        #region interface IFluxusCommandData implementation
        public override FluxusCommand Command { get { return m_Command; } }
        #endregion

        #region overridden base class methods
        protected override void OnExecute()
        {
            // Unlike reads and system commands, both arguments and the payload are encoded.
            var encodedCommand = ArmFluxusCodec.EncodeCommand(Compression, m_Command, SubCommand, Argument0, Argument1, m_Data);
            Transport.SendData(encodedCommand);
        }

        protected override void OnCanceled() { m_CommandCompleted(ArmFluxusResult.Canceled); }
        protected override void OnTimedOut() { m_CommandCompleted(ArmFluxusResult.Timeout); }

        protected override void OnResponseReceived(byte[] data)
        {
            FluxusResult fluxusResult;
            EFluxusArgument resultAgument;
            byte[] blob;
            // The decoded argument and blob are not passed on; the callback gets only the mapped
            // result.
            var result = ArmFluxusCodec.DecodeAnswer(data, out fluxusResult, out resultAgument, out blob);
            if (result != ArmFluxusResult.Success)
            {
                m_CommandCompleted(result);
                return;
            }

            switch (fluxusResult)
            {
                // A Success answer is accepted whether or not it carries a blob, unlike in
                // SystemCommand.
                case FluxusResult.Success:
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

            m_CommandCompleted(result);
        }
        #endregion

        #region constructor/destructor
        public WriteCommand(ITransport transport
                            , byte[] data, FluxusCommand command, FluxusSubCommand subCommand
                            , System.Action<ArmFluxusResult> commandCompleted
                            , FluxusCommandCompression compression = FluxusCommandCompression.None
                            , EFluxusArgument arg0 = 0, EFluxusArgument arg1 = 0)
            : base(transport, subCommand, arg0, arg1, compression)
        {
            // The array reference is kept and only encoded when OnExecute runs. Any changes the
            // caller makes to it before then are what gets sent.
            m_Data = data;
            m_Command = command;
            m_CommandCompleted = commandCompleted;
        }
        #endregion

        #region attributes
        private readonly byte[] m_Data;
        private readonly FluxusCommand m_Command;
        private readonly System.Action<ArmFluxusResult> m_CommandCompleted;
        #endregion
    }

    /// <summary>
    /// The setup blob is sent with BlobZipped compression, and both arguments stay 0.
    /// </summary>
    internal class WriteCurrentSetupCommand : WriteCommand
    {
        public WriteCurrentSetupCommand(ITransport transport, byte[] data, System.Action<ArmFluxusResult> commandCompleted)
            : base(transport, data
                   , FluxusCommand.Setup, FluxusSubCommand.WriteCurrentSetup
                   , commandCompleted
                   , FluxusCommandCompression.BlobZipped)
        {}
    }

    /// <summary>
    /// The protection code is sent as an uncompressed payload, with flag as the first argument.
    /// None is written out because it comes before arg0 positionally.
    /// </summary>
    internal class SetProgramProtectionCommand : WriteCommand
    {
        public SetProgramProtectionCommand(ITransport transport, byte[] protectionCode, EFluxusArgument flag, 
                                           System.Action<ArmFluxusResult> commandCompleted) 
            : base(transport
                   , protectionCode, FluxusCommand.Setup, FluxusSubCommand.SetDeviceLock
                   , commandCompleted
                   , FluxusCommandCompression.None, flag)
        {}
    }

    /// <summary>
    /// Expects a date-time payload such as the 8 bytes DeviceTimeProvider.Encode builds. It is sent
    /// with no arguments and no compression.
    /// </summary>
    internal class SetDeviceTimeCommand : WriteCommand
    {
        public SetDeviceTimeCommand(ITransport transport, byte[] deviceTime, System.Action<ArmFluxusResult> commandCompleted) 
            : base(transport
                   , deviceTime, FluxusCommand.DateTime, FluxusSubCommand.WriteCurrentSetup
                   , commandCompleted)
        {}
    }

    /// <summary>
    /// The firmware image is sent as the payload of WriteCurrentSetup in the System group,
    /// uncompressed, with the bank and scrambled flag as the two arguments.
    /// </summary>
    internal class FirmwareUpdate : WriteCommand
    {
        public FirmwareUpdate(ITransport transport, byte[] firmware, System.Action<ArmFluxusResult> commandCompleted, 
                              EFluxusArgument bank, EFluxusArgument scrumbled) 
            : base(transport
                   , firmware, FluxusCommand.System, FluxusSubCommand.WriteCurrentSetup
                   , commandCompleted
                   , FluxusCommandCompression.None, bank, scrumbled)
        {}
    }
}
