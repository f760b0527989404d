using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Proxy class for max velocity limit setup.
    /// </summary>
    public class MaxVelocityLimitProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaxVelocityLimitProxy" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The name localization information.</param>
        /// <param name="ultrasonicChannel">The ultrasonic channel.</param>
        /// <param name="unitSelector">The unit selector.</param>
        public MaxVelocityLimitProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel ultrasonicChannel, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo)
        {
            // The channel id is passed to both limit values; the usage value is built without it.
            var channelId = ultrasonicChannel.ChannelID;

            // The usage value decides whether the two limits below take effect.
            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, ultrasonicChannel.MaxFlowVelocityUsageEnum);
            PositiveValues = new TransmitterValue(this, Localization.MaxVelocityLimitPositiveValues, unitSelector,
                ultrasonicChannel.MaxFlowVelocityPositive, channelId);
            NegativeValues = new TransmitterValue(this, Localization.MaxVelocityLimitNegativeValues, unitSelector,
                ultrasonicChannel.MaxFlowVelocityNegative, channelId);

            AddItem(Usage);
            AddItem(PositiveValues);
            AddItem(NegativeValues);
        }
        
        /// <summary>
        /// Gets the usage.
        /// </summary>
        /// <value>
        /// The usage.
        /// </value>
        public TransmitterValue<EUsage> Usage { get; private set; }

        /// <summary>
        /// Gets the positive values.
        /// </summary>
        /// <value>
        /// The positive values.
        /// </value>
        public TransmitterValue PositiveValues { get; private set; }

        /// <summary>
        /// Gets the negative values.
        /// </summary>
        /// <value>
        /// The negative values.
        /// </value>
        public TransmitterValue NegativeValues { get; private set; }
    }
}
