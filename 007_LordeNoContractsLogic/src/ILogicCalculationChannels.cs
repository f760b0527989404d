/*
 * Editable, indexable list of calculation channels, held under one edit state.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicCalculationChannels : IEditState
    {
        IList<ILogicCalculationChannel> CalculationChannels { get; }
    }
}
