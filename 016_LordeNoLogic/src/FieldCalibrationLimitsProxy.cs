namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Definitions;
    using LordeNo.Localization.Setup;
    using LordeNo.Logic.Contracts;

    /// <summary>
    /// Represents a node in the model.
    /// </summary>
    public class FieldCalibrationLimitsProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldCalibrationLimitsProxy" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The name.</param>
        /// <param name="ultrasonicChannel">The ultrasonic channel.</param>
        /// <param name="unitSelector">The unit selector.</param>
        public FieldCalibrationLimitsProxy(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel ultrasonicChannel,
            TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            // Each limit name is looked up in the channel container resources with the channel ID,
            // so two channels get separate entries for the same limit.
            var gainInfo = new LocalizationInfo(
                () => Setup.ChannelContainer,
                ultrasonicChannel.ChannelID,
                "Gain Limit");
            var maxVelocityInfo = new LocalizationInfo(
                () => Setup.ChannelContainer,
                ultrasonicChannel.ChannelID,
                "Max Velocity Limit");
            var flowVelocityLowCutInfo = new LocalizationInfo(
                () => Setup.ChannelContainer,
                ultrasonicChannel.ChannelID,
                "Flow Velocity Low Cut");
            var thermalLowCutInfo = new LocalizationInfo(
                () => Setup.ChannelContainer,
                ultrasonicChannel.ChannelID,
                "Thermal Low Cut");

            // All four children are built before any is added, so each one is fully constructed
            // and already has this node as its container when it joins the tree.
            this.GainLimit = new GainLimitProxy(this, gainInfo, ultrasonicChannel, unitSelector);
            this.MaxVelocityLimit = new MaxVelocityLimitProxy(this, maxVelocityInfo, ultrasonicChannel, unitSelector);
            this.FlowVelocityLowCut = new FlowVelocityLowCutProxy(this, flowVelocityLowCutInfo, ultrasonicChannel, unitSelector);
            // The thermal low cut is the only limit built without the unit selector.
            this.ThermalLowCut = new ThermalLowCutProxy(this, thermalLowCutInfo, ultrasonicChannel);

            // Children are added in this order, so gain, max velocity, flow velocity low cut and
            // thermal low cut appear in that order under the limits node.
            this.AddItem(this.GainLimit);
            this.AddItem(this.MaxVelocityLimit);
            this.AddItem(this.FlowVelocityLowCut);
            this.AddItem(this.ThermalLowCut);
        }

        /// <summary>
        /// Gets the gain limit.
        /// </summary>
        /// <value>The gain limit.</value>
        public GainLimitProxy GainLimit { get; private set; }

        /// <summary>
        /// Gets the max velocity limit.
        /// </summary>
        /// <value>The max velocity limit.</value>
        public MaxVelocityLimitProxy MaxVelocityLimit { get; private set; }

        /// <summary>
        /// Gets the flow velocity low cut.
        /// </summary>
        /// <value>The flow velocity low cut.</value>
        public FlowVelocityLowCutProxy FlowVelocityLowCut { get; private set; }

        /// <summary>
        /// Gets the thermal low cut.
        /// </summary>
        /// <value>The thermal low cut.</value>
        public ThermalLowCutProxy ThermalLowCut { get; private set; }
    }
}
