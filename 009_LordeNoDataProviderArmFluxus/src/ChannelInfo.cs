/*
 * Holds one measuring channel's identifier, measure mode and fast-food flag as read-only values,
 * all set once in the constructor.
 */
using LordeNo.Contracts.DataProvider;

namespace LordeNo.DataProvider.ArmFluxus
{
    class ChannelInfo : IMeasureChannelInfo
    {
        public ChannelInfo(string channelID, EFluxusMeasureMode measureMode, bool fastFoodEnabled)
        {
            ChannelID = channelID;
            ChannelMeasureMode = measureMode;
            // A channel counts as measuring whenever its mode differs from the enum's default
            // (zero) value, so a mode byte of 0 means idle.
            IsMeasuring = measureMode != default(EFluxusMeasureMode);
            IsFastFoodActivated = fastFoodEnabled;
        }

        public string ChannelID
        {
            get;
            private set;
        }

        public bool IsFastFoodActivated
        {
            get;
            private set;
        }

        public bool IsMeasuring
        {
            get;
            private set;
        }

        public EFluxusMeasureMode ChannelMeasureMode
        {
            get;
            private set;
        }
    }
}
