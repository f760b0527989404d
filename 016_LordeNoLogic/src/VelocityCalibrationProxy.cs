/*
 * Builds a three-item container for one channel's pre-profile velocity calibration: its usage
 * flag, offset and slope, all taken from the physical channel corrections.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class VelocityCalibrationProxy : TransmitterItemContainerBase
    {
        public VelocityCalibrationProxy(ITransmitterItemContainer container,
                                        LocalizationInfo nameLocalizationInfo,
                                        IPhysicalChannelCorrections corrections,
                                        TransmitterUnitSelector unitSelector,
                                        string channelId)
            : base(container, nameLocalizationInfo, true)
        {
            // Slope is held in a local, so the unit lambda below keeps pointing at the same slope
            // object for the life of the value.
            var slope = corrections.CorrectionsPreProfileCalibrationSlope;

            Usage = new UsageTransmitterValue(this, Localization.CommonUsage,
                                              corrections.CorrectionsPreProfileCalibrationUsageEnum);

            // Offset gets its unit through the shared unit selector, together with the channel id.
            // Slope, below, takes its unit straight from the slope object each time a unit is
            // requested.
            Offset = new TransmitterValue(this, Localization.VelocityCalibrationOffset,
                                          unitSelector,
                                          corrections.CorrectionsPreProfileCalibrationOffset,
                                          channelId);

            Slope = new TransmitterValue(this, Localization.VelocityCalibrationSlope, slope,
                                         () => slope.Unit);

            AddItem(Usage);
            AddItem(Offset);
            AddItem(Slope);
        }

        #region properties

        public TransmitterValue<EUsage> Usage { get; private set; }

        public TransmitterValue Slope { get; private set; }


        public TransmitterValue Offset { get; private set; }

        #endregion properties
    }
}
