/*
 * Per-channel delta-T calibration value, keyed by the channel identifier string.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicChannelOffset : IEditState
    {
        string ChannelId { get; }
        ITransmitterValue DeltaTCalibration { get; }
    }
}
