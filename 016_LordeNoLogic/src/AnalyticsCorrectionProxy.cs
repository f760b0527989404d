namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;
    using LordeNo.Contracts.Common;
    using LordeNo.Localization;

    /// <summary>
    /// Analytics correction proxy.
    /// </summary>
    public class AnalyticsCorrectionProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">Container</param>
        /// <param name="nameLocalizationInfo">Localization info</param>
        /// <param name="analyticsCorrection">Analytics correction object</param>
        /// <param name="unitSelector">Unit selector</param>
        /// <param name="fluidProxy">Parent fluid proxy</param>
        /// <param name="channelId">Galriro channel ID</param>
        public AnalyticsCorrectionProxy(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IAnalyticsCorrection analyticsCorrection,
            TransmitterUnitSelector unitSelector,
            FluidProxy fluidProxy,
            string channelId)
            : base(container, nameLocalizationInfo, true)
        {
            // Usage is created and added first, followed by the sound speed offset, sound speed
            // slope and result offset proxies.
            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, analyticsCorrection.UsageEnum);
            // Both sound speed proxies work on the whole correction object together with the unit
            // selector and channel id.
            SoundspeedOffset = new SoundspeedOffsetProxy(this, Localization.AnalyticSoundspeedOffset, analyticsCorrection, unitSelector, channelId);
            SoundspeedSlope = new SoundspeedSlopeProxy(this, Localization.AnalyticSounspeedSlope, analyticsCorrection, unitSelector, channelId);
            // The result offset gets the parent fluid proxy instead of the unit selector.
            ResultOffset = new ResultOffsetProxy(this, Localization.AnalyticResultOffset, analyticsCorrection, fluidProxy, channelId);

            this.AddItem(Usage);
            this.AddItem(SoundspeedOffset);
            this.AddItem(SoundspeedSlope);
            this.AddItem(ResultOffset);
        }

        /// <summary>
        /// Gets the <see cref="Usage"/> proxy.
        /// </summary>
        public TransmitterValue<EUsage> Usage { get; private set; }

        /// <summary>
        /// Gets the SoundspeedOffset proxy.
        /// </summary>
        public SoundspeedOffsetProxy SoundspeedOffset { get; private set; }

        /// <summary>
        /// Gets the SounspeedSlope proxy.
        /// </summary>
        public SoundspeedSlopeProxy SoundspeedSlope { get; private set; }

        /// <summary>
        /// Gets the ResultOffset proxy.
        /// </summary>
        public ResultOffsetProxy ResultOffset { get; private set; }
    }
}
