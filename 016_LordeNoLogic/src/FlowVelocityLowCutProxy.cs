/*
 * Exposes the flow cut-off settings of one ultrasonic channel as a container of three child
 * values: an on/off usage and separate limits for positive and negative flow. The constructor
 * builds each value over the matching channel source and registers it with AddItem, so the
 * container holds these three children in that order.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    #region class FlowVelocityLowCutProxy

    public class FlowVelocityLowCutProxy : TransmitterItemContainerBase
    {
        #region construction


        public FlowVelocityLowCutProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel ultrasonicChannel,
            TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            // The channel id is read once and passed to both limit values below, together with the
            // shared unit selector that supplies their units.
            string channelId = ultrasonicChannel.ChannelID;

            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, ultrasonicChannel.FlowCutOffFlowUsageEnum);
            PositiveValues = new TransmitterValue(this, Localization.FlowVelocityLowCutPositiveValues, unitSelector, ultrasonicChannel.FlowCutOffFlowPositive, channelId, false);
            NegativeValues = new TransmitterValue(this, Localization.FlowVelocityLowCutNegativeValues, unitSelector, ultrasonicChannel.FlowCutOffFlowNegative, channelId, false);


            // Registration order sets the child order: usage first, then the positive and negative
            // limits.
            AddItem(Usage);
            AddItem(PositiveValues);
            AddItem(NegativeValues);
        }

        #endregion construction


        public TransmitterValue<EUsage> Usage { get; private set; }

        public TransmitterValue PositiveValues { get; private set; }

        public TransmitterValue NegativeValues { get; private set; }

    }

    #endregion class FlowVelocityLowCutProxy
}
