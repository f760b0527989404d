/*
 * Exposes the device's care-boot setting as two transmitter items: a value in seconds that reads
 * and writes measuring.CareBoot, and a derived flag that is true when that setting is 0. A rule
 * links the two: while the flag is relevant and true, the value is read-only and forced back to 0.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class CareBoot : TransmitterItemContainerBase, ILogicCareBoot
    {
        private readonly TransmitterValue<bool> m_IsFactoryDefault;
        private readonly TransmitterValue m_Value;

        public CareBoot(LordeNo.Logic.Contracts.ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IMeasuring measuring)
            : base(container, nameLocalizationInfo)
        {
            // Derived flag: the getter compares the stored value with 0 and the setter is empty,
            // so changing the flag never writes to measuring.CareBoot.
            m_IsFactoryDefault = new TransmitterValue<bool>(this, Localization.MeasuringCareBootIsFactoryDefault,
                () => 0 == measuring.CareBoot.Value,
                (b) => { },
                (Func<bool, string>)null);

            // The setter casts the double to ushort, which drops the fraction, so 12.7 is stored
            // as 12.
            m_Value = new TransmitterValue(this, Localization.MeasuringCareBoot,
                () => { return measuring.CareBoot.Value; },
                d => { measuring.CareBoot.Value = (ushort)d; },
                () => { return new GPPUnit("s", 1, 0, 0); },
                measuring.CareBoot.ToDouble());

            AddItem(m_IsFactoryDefault);
            AddItem(m_Value);
        }

        #region Implement ILogicCareBoot
        public ITransmitterValue<bool> IsFactoryDefault { get { return m_IsFactoryDefault; } }

        public ITransmitterValue CareBootValue { get { return m_Value; } }
        #endregion Implement ILogicCareBoot

        #region rule engine
        public override void AddRules()
        {
            // This container's rules are registered before the base class adds its own.
            AddAllRules();
            base.AddRules();
        }

        private void AddAllRules()
        {
            Rule.IfRelevantAndTrue(IsFactoryDefault).SetReadOnly(CareBootValue);

            // set values
            Rule.IfRelevantAndTrue(IsFactoryDefault)
                .SetValue(m_Value, 0);
        }
        #endregion rule engine
    }
}
