/*
 * Temperature process input that adds a temperature sensor to the triggered input contract.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicTemperatureInput : ILogicProcessInputWithTrigger, ILogicProcessInput, ILogicPin, IEditState
    {
        ITemperatureSensor TemperatureSensor { get; }
    }
}
