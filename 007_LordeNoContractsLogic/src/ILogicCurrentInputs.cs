/*
 * Editable, indexable list of current inputs under one edit state.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicCurrentInputs : IEditState
    {
        IList<ILogicCurrentInput> CurrentInputs { get; }
    }
}
