/*
 * Base channel contract: the channel identifier, an active flag, and its measure, remote-action
 * and alarm settings groups.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicChannel : IEditState
    {
        string ChannelId { get; }
        ITransmitterValue<bool> IsActive { get; }
        ILogicChannelMeasure Measure { get; }
        ILogicRemoteActions RemoteActions { get; }
        ILogicAlarms Alarms { get; }
    }
}
