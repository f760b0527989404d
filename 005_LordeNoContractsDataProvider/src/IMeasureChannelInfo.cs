/*
 * Per-channel measuring status, listed by IMeasureInfos.ChannelInfo.
 */
namespace LordeNo.Contracts.DataProvider
{
    public interface IMeasureChannelInfo
    {
        string ChannelID { get; }
        bool IsMeasuring { get; }
        EFluxusMeasureMode ChannelMeasureMode { get; }
        bool IsFastFoodActivated { get; }

    }
}
