namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Localization.Setup;
    using LordeNo.Logic.Contracts;
    using LordeNo.Contracts.Common;
    using LordeNo.Localization;

    /// <summary>
    /// The CoatProxy represents a coat of a physical channel in Galriro. It comes in two flavours: Intra- and ExtraCoat. The user can enter
    /// a custom thickness and change the material of the coat.
    /// </summary>
    public class CoatProxy : TransmitterItemContainerBase
    {
        private readonly ICoat m_Coat;
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoatProxy"/> class.
        /// </summary>
        /// <param name="container">
        /// The container item.
        /// </param>
        /// <param name="physicalChannelProxy">
        /// The physical channel proxy this coat belongs to.
        /// </param>
        /// <param name="nameLocalizationInfo">
        /// The nameLocalizationInfo.
        /// </param>
        /// <param name="coat">
        /// The coat of the physical channel that this proxy shall represent.
        /// </param>
        /// <param name="channelId">
        /// The channel ID of the physical channel this coat belongs to.
        /// </param>
        /// <param name="unitSelector">The unit selector.</param>
        public CoatProxy(ITransmitterItemContainer container, PhysicalChannelProxy physicalChannelProxy, LocalizationInfo nameLocalizationInfo,
            ICoat coat, string channelId, TransmitterUnitSelector unitSelector) : base(container, nameLocalizationInfo, true)
        {
            // The coat type is copied once at construction and cannot change afterwards, because
            // the setter is private and it is only assigned here.
            this.m_Coat = coat;
            this.Type = coat.Type;
            this.m_UnitSelector = unitSelector;
            this.Initialize(physicalChannelProxy, channelId);
        }

        /// <summary>
        /// Gets the <see cref="Type"/> of this <see cref="CoatProxy"/>.
        /// </summary>
        internal ECoatType Type { get; private set; }

        /// <summary>
        /// Gets the <see cref="TransmitterValue"/> that represents the editable wrapper around the source coat object's "IsEnabled" property.
        /// </summary>
        internal TransmitterValue<bool> IsEnabled { get; private set; }

        /// <summary>
        /// Gets the <see cref="TransmitterValue"/> wrapper around the source coat's Thickness property.
        /// </summary>
        internal TransmitterValue Thickness { get; private set; }

        /// <summary>
        /// Gets the <see cref="MaterialProxy"/> that is associated with this coat proxy.
        /// </summary>
        internal MaterialProxy MaterialProxy { get; private set; }

        private void Initialize(PhysicalChannelProxy physicalChannelProxy, string channelId)
        {
            // Thickness uses the coat-thickness unit from the selector, read on each use so a unit
            // change shows up at once.
            this.Thickness = new TransmitterValue(
                this,
                Localization.CoatThickness,
                m_Coat.Thickness,
                () => m_UnitSelector.GetUnit(GPP.Length),
                false);

            this.IsEnabled = new TransmitterValue<bool>(
                this,
                Localization.IsEnabled,
                m_Coat.IsEnabled);

            this.AddItem(this.Thickness);
            this.AddItem(this.IsEnabled);

            // The material label combines the channel id and the coat type, so the two coats of
            // one channel get different names.
            var materialproxyLocalizationInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, Type.ToString());
            // The material proxy is added last, after thickness and the enabled flag.
            this.MaterialProxy = new MaterialProxy(this, physicalChannelProxy, materialproxyLocalizationInfo, m_Coat.Material);
            this.AddItem(this.MaterialProxy);
        }
    }
}
