/*
 * Groups gain limit, maximum velocity limit, flow velocity low cut and thermal low cut settings.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicFieldCalibrationLimits : IEditState
    {
        ILogicGainLimit GainLimit { get; }
        ILogicMaxVelocityLimit MaxVelocityLimit { get; }
        ILogicFlowVelocityLowCut FlowVelocityLowCut { get; }
        ILogicThermalLowCut ThermalLowCut { get; }
    }
}
