using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Proxy class for miscellaneous of special measurement setup.
    /// </summary>
    public class MiscellaneousProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MiscellaneousProxy"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The NameLocalizationInfo.</param>
        /// <param name="ultrasonicChannel">The ultrasonic channel.</param>
        /// <param name="unitSelector">The unit selector.</param>
        public MiscellaneousProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel ultrasonicChannel, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo)
        {
            var channelId = ultrasonicChannel.ChannelID;
            // The fixed keys give the four sub pages separate names within one channel.
            var localizationInfo1 = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "Special Measurement");
            var localizationInfo2 = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "Signal Thresholds");
            var localizationInfo3 = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "Window Stretch");
            var localizationInfo4 = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "LWT Dispersion");

            // This uses the same OverrideUsage settings that MeasurementPerformanceProxy passes to
            // its modes page.
            SpecialMeasurementSettings = new SpecialMeasurementProxy(this, localizationInfo1, ultrasonicChannel.OverrideUsage);
            Thresholds = new SignalThresholdsProxy(this, localizationInfo2, ultrasonicChannel.Signal.Thresholds);
            WindowStretch = new WindowStretchProxy(this, localizationInfo3, ultrasonicChannel.Signal.WindowCorrection, unitSelector);
            // The dispersion page shares the channel unit selector, so its factor follows the same
            // unit choice as the other pages.
            LwtDispersion = new LwtDispersionProxy(this, localizationInfo4, ultrasonicChannel.MiscSetups, unitSelector);

            AddItem(SpecialMeasurementSettings);
            AddItem(Thresholds);
            AddItem(WindowStretch);
            AddItem(LwtDispersion);
        }

        /// <summary>
        /// Gets the special measurement settings.
        /// </summary>
        /// <value>
        /// The special measurement settings.
        /// </value>
        public SpecialMeasurementProxy SpecialMeasurementSettings { get; private set; }

        /// <summary>
        /// Gets the thresholds.
        /// </summary>
        /// <value>
        /// The thresholds.
        /// </value>
        public SignalThresholdsProxy Thresholds { get; private set; }

        /// <summary>
        /// Gets the window stretch.
        /// </summary>
        /// <value>
        /// The window stretch.
        /// </value>
        public WindowStretchProxy WindowStretch { get; private set; }

        /// <summary>
        /// Gets the LWT dispersion.
        /// </summary>
        /// <value>
        /// The LWT dispersion.
        /// </value>
        public LwtDispersionProxy LwtDispersion { get; private set; }
    }
}
