/*
 * Exposes four equipment flags of an IMiscEquipment source as boolean transmitter values, grouped
 * under one named container. The constructor stores the source, and Initialize then builds one
 * TransmitterValue<bool> per flag. Each value gets this object as its container, a localized
 * description and the flag read from the source, and is handed to AddItem. The four public
 * properties return those same instances as ITransmitterValue<bool>.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceMiscEquipment : TransmitterItemContainerBase, ILogicMiscEquipment
    {
        private readonly IMiscEquipment m_MiscEquipment;
        /// <summary>
        /// These are not readonly because Initialize sets them, not the constructor body, and they
        /// stay null until Initialize has run.
        /// </summary>
        private TransmitterValue<bool> m_IsWaveInjectorEquipped;
        private TransmitterValue<bool> m_IsConcentrationEquipped;
        private TransmitterValue<bool> m_IsNoiseTrekEquipped;
        private TransmitterValue<bool> m_IsFastFoodEquipped;

        public DeviceMiscEquipment(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IMiscEquipment miscEquipment)
            : base(container, nameLocalizationInfo, true)
        {
            // This must be assigned before Initialize runs, because Initialize reads all four
            // flags from m_MiscEquipment; in the reverse order that read would hit a null field
            // and throw.
            m_MiscEquipment = miscEquipment;
            Initialize();
        }

        public ITransmitterValue<bool> IsWaveInjectorEquipped => m_IsWaveInjectorEquipped;

        public ITransmitterValue<bool> IsConcentrationEquipped => m_IsConcentrationEquipped;

        public ITransmitterValue<bool> IsNoiseTrekEquipped => m_IsNoiseTrekEquipped;

        public ITransmitterValue<bool> IsFastFoodEquipped => m_IsFastFoodEquipped;

        private void Initialize()
        {
            m_IsWaveInjectorEquipped = new TransmitterValue<bool>(this, Localization.DeviceDescriptionIsWaveInjectorEquipped, m_MiscEquipment.IsWaveInjectorEquipped, false);
            m_IsConcentrationEquipped = new TransmitterValue<bool>(this, Localization.DeviceDescriptionIsConcentrationEquipped, m_MiscEquipment.IsConcentrationEquipped, false);
            m_IsNoiseTrekEquipped = new TransmitterValue<bool>(this, Localization.DeviceDescriptionIsNoiseTrekEquipped, m_MiscEquipment.IsNoiseTrekEquipped, false);
            m_IsFastFoodEquipped = new TransmitterValue<bool>(this, Localization.DeviceDescriptionIsFastFoodEquipped, m_MiscEquipment.IsFastFoodEquipped, false);

            AddItem(m_IsWaveInjectorEquipped);
            AddItem(m_IsConcentrationEquipped);
            AddItem(m_IsNoiseTrekEquipped);
            AddItem(m_IsFastFoodEquipped);
        }
    }
}
