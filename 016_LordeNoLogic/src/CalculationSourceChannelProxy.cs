namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;
    using LordeNo.Localization;

    /// <summary>
    /// Proxy for the calculation source channels
    /// </summary>
    public class CalculationSourceChannelProxy : TransmitterItemContainerBase
    {
        private readonly TransmitterValue<string> m_ChannelId;
        private readonly TransmitterValue<ESignHandlingType> m_SignHandling;

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="container">Container of type <see cref="ITransmitterItemContainer"/></param>
        /// <param name="nameLocalizationInfo">The name localization information</param>
        /// <param name="channel">source channel which this proxy represents</param>
        /// <param name="isReadonly">set to true if the channel id and sign handling are not writable</param>
        internal CalculationSourceChannelProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            ISourceChannel channel, bool isReadonly)
            : base(container, nameLocalizationInfo, true)
        {
            // Cleared so a newly built source channel does not count as an edit.
            this.IsChanged = false;

            // The channel id is read and written through lambdas, so the proxy always shows the
            // channel's current id.
            m_ChannelId = new TransmitterValue<string>(
                this,
                Localization.CalculationSourceChannelChannelId,
                () => channel.ChannelId,
                f => { channel.ChannelId = f; });

            m_SignHandling = new TransmitterValue<ESignHandlingType>(
                this,
                Localization.CalculationSourceChannelSignHandling,
                channel.SignHandling);

            // Set after both values are created; read-only entries are the source channels that
            // have no matching physical channel.
            m_ChannelId.IsReadOnly = isReadonly;
            m_SignHandling.IsReadOnly = isReadonly;

            this.AddItem(m_ChannelId);
            this.AddItem(m_SignHandling);
        }

		/// <summary>
        /// Gets the channel identifier
        /// </summary>
        public TransmitterValue<string> ChannelId 
        {
            get { return m_ChannelId; }
        }

		/// <summary>
        /// Gets type of the sign handling
        /// </summary>
        public TransmitterValue<ESignHandlingType> SignHandling
        {
            get { return m_SignHandling; }
        }
    }
}
