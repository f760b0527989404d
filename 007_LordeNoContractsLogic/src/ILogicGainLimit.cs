/*
 * A gain limit value paired with its EUsage setting.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicGainLimit : IEditState
    {
        ITransmitterValue<EUsage> Usage { get; }
        ITransmitterValue Value { get; }
    }
}
