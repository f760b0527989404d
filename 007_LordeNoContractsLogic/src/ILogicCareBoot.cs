/*
 * Pairs a factory-default flag with an untyped CareBootValue transmitter value.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicCareBoot : IEditState
    {
        ITransmitterValue<bool> IsFactoryDefault { get; }
        ITransmitterValue CareBootValue { get; }
    }
}
