using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Proxy class for performance of special measurement setup.
    /// </summary>
    public class MeasurementPerformanceProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// The pipe signal detection proxy
        /// </summary>
        private readonly PipeSignalDetectionProxy m_PipeSignalDetection;

        /// <summary>
        /// The hpi batch detection proxy.
        /// </summary>
        private readonly HpiBatchDetectionProxy m_HpiBatchDetection;

        /// <summary>
        /// The modes proxy.
        /// </summary>
        private readonly ModesProxy m_Modes;

        /// <summary>
        /// The noise trek proxy.
        /// </summary>
        private readonly NoiseTrekProxy m_NoiseTrek;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementPerformanceProxy" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The NameLocalizationInfo.</param>
        /// <param name="ultrasonicChannel">The ultrasonic channel.</param>
        /// <param name="unitSelector">The unit selector.</param>
        public MeasurementPerformanceProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel ultrasonicChannel, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo)
        {
            // All sub settings are taken from the same channel, so the four pages always belong to
            // one channel.
            var channelId = ultrasonicChannel.ChannelID;
            var pipeSignalDetection = ultrasonicChannel.Signal.PipeSignalDetection;
            var hpiSettings = ultrasonicChannel.Hpi;
            var overrideUsage = ultrasonicChannel.OverrideUsage;
            var noisetrek = ultrasonicChannel.Noisetrek;

            // Each sub page name is the channel container text combined with the channel id and a
            // fixed key, which keeps names apart across channels.
            var pipeSignalDetectionLocalization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "Pipe Signal Detection");
            var HpiBatchDetectionLocalization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "HPI Batch Detection");
            var modesLocalization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "Modes");
            var noiseTrekLocalization = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, channelId, "Noise Trek");

            m_PipeSignalDetection = new PipeSignalDetectionProxy(this, pipeSignalDetectionLocalization, pipeSignalDetection, unitSelector);
            m_HpiBatchDetection = new HpiBatchDetectionProxy(this, HpiBatchDetectionLocalization, hpiSettings, unitSelector);
            // Modes and the special measurement page in MiscellaneousProxy are both built from the
            // channel's OverrideUsage settings.
            m_Modes = new ModesProxy(this, modesLocalization, overrideUsage);
            m_NoiseTrek = new NoiseTrekProxy(this, noiseTrekLocalization, noisetrek);

            // The add order sets the order of the sub pages.
            AddItem(m_PipeSignalDetection);
            AddItem(m_HpiBatchDetection);
            AddItem(m_Modes);
            AddItem(m_NoiseTrek);

        }


        /// <summary>
        /// Gets the pipe signal detection proxy.
        /// </summary>
        /// <value>
        /// The pipe signal detection proxy.
        /// </value>
        public PipeSignalDetectionProxy PipeSignalDetection
        {
            get { return m_PipeSignalDetection; }
        }

        /// <summary>
        /// Gets the HPI batch detection.
        /// </summary>
        /// <value>
        /// The HPI batch detection.
        /// </value>
        public HpiBatchDetectionProxy HpiBatchDetection
        {
            get { return m_HpiBatchDetection; }
        }

        /// <summary>
        /// Gets the modes.
        /// </summary>
        /// <value>
        /// The modes.
        /// </value>
        public ModesProxy Modes
        {
            get { return m_Modes; }
        }

        /// <summary>
        /// Gets the NoiseTrek settings
        /// </summary>
        /// <value>
        /// The noise trek.
        /// </value>
        public NoiseTrekProxy NoiseTrek
        {
            get { return m_NoiseTrek; }
        }
    }
}
