/*
 * Extends the common channel contract with the calculation settings that channel carries.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicCalculationChannel : ILogicChannel
    {
        ILogicCalculation Calculation { get; }
    }
}
