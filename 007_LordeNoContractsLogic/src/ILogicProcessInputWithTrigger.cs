/*
 * A process input that also carries a measure value and a trigger object.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
    public interface ILogicProcessInputWithTrigger : ILogicProcessInput, ILogicPin
    {
        ITransmitterValue<GPP> Measure { get; }
        IProcessInputTrigger Trigger { get; }
    }
}
