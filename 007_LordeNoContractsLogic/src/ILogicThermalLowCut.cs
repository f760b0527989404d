/*
 * Thermal low cut setting: a usage and a temperature difference value.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
    public interface ILogicThermalLowCut : IEditState
    {
        ITransmitterValue<EUsage> Usage { get; }
        ITransmitterValue TemperatureDifference { get; }
    }
}
