/*
 * A current/voltage input plus a flag for use as an active input.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicCurrentInput : ILogicCurrentVoltageInput
    {
        ITransmitterValue<bool> UseAsActiveInput { get; }
    }
}
