/*
 * Exposes a pipe signal detection source as three transmitter values: a usage switch and two
 * thresholds. Each is bound directly to the matching property of the source and handed to AddItem
 * in the constructor, in the same order as the properties.
 */
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    /// <summary>
    /// Contains pipe signal detection state
    /// </summary>
    public class PipeSignalDetectionProxy : TransmitterItemContainerBase
    {
        #region Constructors

        public PipeSignalDetectionProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            LordeNo.Contracts.DataSource.IPipeSignalDetection pipeSignalDetection, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            Usage = new UsageTransmitterValue(this, Localization.PipeSignalDetectionUsage, pipeSignalDetection.Usage);
            // Both thresholds take the unit selector as a constructor argument, rather than the
            // unit lambda used for pipe dimensions.
            ThresholdAbsolute = new TransmitterValue(this, Localization.PipeSignalDetectionThresholdAbsolute, unitSelector,
                                                     pipeSignalDetection.ThresholdAbsolute);
            ThresholdRelative = new TransmitterValue(this, Localization.PipeSignalDetectionThresholdRelative, unitSelector,
                                                     pipeSignalDetection.ThresholdRelative);
            AddItem(Usage);
            AddItem(ThresholdAbsolute);
            AddItem(ThresholdRelative);
        }

        #endregion

        #region Public Properties

        public TransmitterValue<LordeNo.Contracts.DataSource.EUsage> Usage { get; private set; }
        public TransmitterValue ThresholdAbsolute { get; private set; }
        public TransmitterValue ThresholdRelative { get; private set; }

        #endregion
    }
}
