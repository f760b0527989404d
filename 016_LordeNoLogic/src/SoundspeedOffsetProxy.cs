/*
 * Exposes a channel's sound-speed calibration coefficient 0 as one transmitter value, named with
 * the container's own localization and with its unit taken from the unit selector. The channel id
 * is kept only as a public property.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Logic.Contracts;

    public class SoundspeedOffsetProxy : TransmitterItemContainerBase
    {
        public SoundspeedOffsetProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IAnalyticsCorrection corrections, TransmitterUnitSelector unitSelector, string channelId) : base(container, nameLocalizationInfo, true)
        {
            ChannelId = channelId;

            Value = new TransmitterValue(this, nameLocalizationInfo, unitSelector, corrections.SoundspeedCalibrationCoeff0, string.Empty);
            AddItem(Value);
        }

        public string ChannelId { get; private set; }
        public TransmitterValue Value { get; private set; }
    }
}
