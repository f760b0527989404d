/*
 * Factory-default flag plus separate minutes and seconds values.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicFastFoodAdaption : IEditState
    {
        ITransmitterValue<bool> IsFactoryDefault { get; }
        ITransmitterValue ValueMinutes { get; }
        ITransmitterValue ValueSeconds { get; }
    }
}
