/*
 * List of current outputs plus one shared flag for running current loops as active.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicCurrentOutputs : IEditState
    {
        ITransmitterValue<bool> IsCurrentLoopsAsActiveEnabled { get; }
        IList<ILogicCurrentOutput> CurrentOutputs { get; }
    }
}
