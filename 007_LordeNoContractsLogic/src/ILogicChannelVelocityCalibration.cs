/*
 * Per-channel velocity calibration factor, keyed by the channel identifier string.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicChannelVelocityCalibration : IEditState
    {
        string ChannelId { get; }
        ITransmitterValue Factor { get; }
    }
}
