/*
 * Declares four totalizer and snapshot command types that add no behaviour of their own. Each only
 * chooses a FluxusSubCommand and the two arguments given to the MeasureCommand base, along with
 * the transport and a completion callback that receives just an ArmFluxusResult.
 */
using LordeNo.DataProvider.ArmFluxus.Contracts;
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus.Commands
{
    /// <summary>
    /// Both caller arguments reach the base unchanged, so their meaning is set by the caller.
    /// </summary>
    internal class ResetTotalizerCommand : MeasureCommand
    {
        public ResetTotalizerCommand(ITransport transport
                                     , System.Action<ArmFluxusResult> commandCompleted
                                     , EFluxusArgument channels, EFluxusArgument argument) 
            : base(transport
                   , FluxusSubCommand.ResetTotalizer
                   , commandCompleted
                   , channels, argument)
        {}
    }

    /// <summary>
    /// Sends the StopTotalizing subcommand. Enabling versus disabling is decided by the argument0
    /// and argument1 values the caller passes.
    /// </summary>
    internal class EnableDisableResetTotalizerCommand : MeasureCommand
    {
        public EnableDisableResetTotalizerCommand(ITransport transport
                                                  , System.Action<ArmFluxusResult> commandCompleted
                                                  , EFluxusArgument argument0, EFluxusArgument argument1) 
            : base(transport
                   , FluxusSubCommand.StopTotalizing
                   , commandCompleted
                   , argument0, argument1)
        {}
    }

    /// <summary>
    /// Uses the DeleteComplete subcommand, with the channel as first argument and 0 as second.
    /// </summary>
    internal class MakeSnapCommand : MeasureCommand
    {
        public MakeSnapCommand(ITransport transport, System.Action<ArmFluxusResult> commandCompleted, EFluxusArgument channel)
            : base(transport
                   , FluxusSubCommand.DeleteComplete
                   , commandCompleted
                   , channel, 0)
        {}
    }

    /// <summary>
    /// Takes no arguments from the caller: DeleteOldDatasets is sent with both arguments 0.
    /// </summary>
    internal class DeleteSnapsCommand : MeasureCommand
    {
        public DeleteSnapsCommand(ITransport transport, System.Action<ArmFluxusResult> commandCompleted) 
            : base(transport
                   , FluxusSubCommand.DeleteOldDatasets
                   , commandCompleted
                   , 0, 0)
        {}
    }
}
