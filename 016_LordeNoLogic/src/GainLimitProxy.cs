/*
 * Exposes the gain limit of an ultrasonic channel's signal as a usage switch and a limit value,
 * both bound to the channel's gain object and registered as this container's two children.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class GainLimitProxy : TransmitterItemContainerBase
    {
        private readonly IGain m_Gain;

        #region construction

        public GainLimitProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            IUltrasonicChannel channel, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            // The gain must be stored before Initialize, because Initialize reads m_Gain to build
            // both values.
            m_Gain = channel.Signal.Gain;
            Initialize(unitSelector);
        }

        #endregion


        public TransmitterValue<EUsage> Usage { get; private set; }

        public TransmitterValue Value { get; private set; }

        private void Initialize(TransmitterUnitSelector unitSelector)
        {
            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, m_Gain.Usage);
            // The limit value takes its unit from the selector and is given an empty channel id
            // string.
            Value = new TransmitterValue(this, Localization.GainLimitValue, unitSelector, m_Gain.GainToInvalid, "", false);

            AddItem(Usage);
            AddItem(Value);
        }
    }
}
