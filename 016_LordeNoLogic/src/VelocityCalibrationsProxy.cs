/*
 * Assembles a channel's velocity corrections into a container of five items. These are the
 * velocity calibration sub-container, usage flags for weighting and for lwt pipe-wall calibration,
 * and the weighting-factor and lwt pipe-calibration sub-containers. Every child reads the same
 * corrections object, and the material proxy is passed on only to the pipe-calibration child.
 * Localization infos are built first, several of them keyed by channel id, and are then handed to
 * the children as each one is created.
 */
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class VelocityCalibrationsProxy : TransmitterItemContainerBase
    {
        public VelocityCalibrationsProxy(ITransmitterItemContainer container,
                                         LocalizationInfo nameLocalizationInfo,
                                         string channelId,
                                         IPhysicalChannelCorrections corrections,
                                         TransmitterUnitSelector unitSelector,
                                         MaterialProxy materialProxy)
            : base(container, nameLocalizationInfo, true)
        {
            // Combines the channel container text with the channel id and the fixed key
            // VelocityCalibration, so each channel gets its own name for this sub-container.
            var velocityCalibrationLocalizationInfo = new LocalizationInfo(
              () => LordeNo.Localization.Setup.Setup.ChannelContainer,
              channelId,
              "VelocityCalibration");

            // This info and the next carry no channel id and name the child proxies; the two
            // container variants below include the id and name the usage flags held on this
            // container.
            var lwtCalibrationUsageLocalizationInfo = new LocalizationInfo(
              () => LordeNo.Localization.Setup.Setup.LwtPipeCalibrationUsage);

            var weightingFactorUsageLocalizationInfo = new LocalizationInfo(
              () => LordeNo.Localization.Setup.Setup.WeightingFactorUsage);

            var weightingFactorUsageContainerLocalizationInfo = new LocalizationInfo(
              () => LordeNo.Localization.Setup.Setup.WeightingFactorUsageContainer,
              channelId);

            var lwtCalibrationUsageContainerLocalizationInfo = new LocalizationInfo(
              () => LordeNo.Localization.Setup.Setup.LwtPipeCalibrationUsageContainer,
              channelId);

            VelocityCalibration = new VelocityCalibrationProxy(
              this,
              velocityCalibrationLocalizationInfo,
              corrections,
              unitSelector,
              channelId);

            // The weighting and lwt usage flags belong to this container itself, beside the child
            // proxies that hold the factor and the pipe calibration.
            WeightingFactorUsage = new UsageTransmitterValue(this, weightingFactorUsageContainerLocalizationInfo,
                                                             corrections.ChannelWeightingUsageEnum);

            LwtPipeCalibrationUsage = new UsageTransmitterValue(
              this, lwtCalibrationUsageContainerLocalizationInfo, corrections.LwtPipeWallCalibrationUsageEnum);

            WeightingFactor = new WeightingFactorProxy(
              this, weightingFactorUsageLocalizationInfo, channelId, corrections);

            // materialProxy is forwarded only here; no other child of this container receives it.
            LwtPipeCalibration = new LwtPipeCalibrationProxy(
              this, lwtCalibrationUsageLocalizationInfo,
              channelId, corrections,
              materialProxy);

            AddItem(VelocityCalibration);
            AddItem(WeightingFactorUsage);
            AddItem(LwtPipeCalibrationUsage);
            AddItem(WeightingFactor);
            AddItem(LwtPipeCalibration);
        }

        #region properties

        public VelocityCalibrationProxy VelocityCalibration { get; private set; }

        public WeightingFactorProxy WeightingFactor { get; private set; }

        public LwtPipeCalibrationProxy LwtPipeCalibration { get; private set; }

        public TransmitterValue<EUsage> WeightingFactorUsage { get; private set; }

        public TransmitterValue<EUsage> LwtPipeCalibrationUsage { get; private set; }

        #endregion properties
    }
}
