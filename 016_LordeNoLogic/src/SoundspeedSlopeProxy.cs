/*
 * Wraps the first sound-speed calibration coefficient of the analytics corrections as a container
 * holding a single transmitter value, whose unit is chosen through the supplied unit selector.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Database/Processing/AnalyticsCorrections/SoundspeedCalibrationCoeff1
    /// </summary>
    public class SoundspeedSlopeProxy : TransmitterItemContainerBase
    {
        public SoundspeedSlopeProxy(ITransmitterItemContainer container,
                                    LocalizationInfo nameLocalizationInfo,
                                    IAnalyticsCorrection corrections,
                                    TransmitterUnitSelector unitSelector,
                                    string channelId)
            : base(container, nameLocalizationInfo, true)
        {
            ChannelId = channelId;
            // The container's own name info is reused for its only value, and an empty string is
            // passed in the position where VelocityCalibrationProxy passes a channel id.
            Value = new TransmitterValue(this, nameLocalizationInfo, unitSelector, corrections.SoundspeedCalibrationCoeff1, "");

            AddItem(Value);
        }

        #region properties

        public string ChannelId { get; private set; }

        public TransmitterValue Value { get; private set; }

        #endregion properties
    }
}
