/*
 * List of frequency outputs, plus the single output that carries the K-factor.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicFrequencyOutputs : IEditState
    {
        IList<ILogicCurrVoltFreqOutput> FrequencyOutputs { get; }
        ILogicCurrVoltFreqOutput FrequenceOutputWithKFactor { get; }
    }

}
