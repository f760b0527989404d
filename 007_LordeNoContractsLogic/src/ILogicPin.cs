/*
 * Named pin with an active switch and terminals string, extended by process inputs and outputs.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicPin
    {
        string Name { get; }
        ITransmitterValue<bool> IsActive { get; }

        string Terminals { get; }
    }
}
