/*
 * Triggered process input extended with a measure user value and input scaling.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicCurrentVoltageInput : ILogicProcessInputWithTrigger, IEditState
    {
        IMeasureUserValue MeasureUserValue { get; }
        IProcessInputScaling Scaling { get; }
    }
}
