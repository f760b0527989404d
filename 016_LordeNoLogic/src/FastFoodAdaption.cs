/*
 * Presents one stored interval, kept in whole seconds, as two editable transmitter items for
 * minutes and seconds, plus a derived flag that is true when the interval is 0. Both items share
 * one setter, which rebuilds the interval from their current values. Rules driven by a
 * fast-food-mode flag passed in by the caller make the three items relevant. While the
 * factory-default flag is relevant and true, the two parts are read-only and set to 0.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class FastFoodAdaption : TransmitterItemContainerBase, ILogicFastFoodAdaption
    {
        private readonly IMeasuring m_Measuring;

        private readonly TransmitterValue<bool> m_IsFastFoodModeEnabled;

        private readonly TransmitterValue<bool> m_IsFactoryDefault;
        private readonly TransmitterValue m_Minutes;
        private readonly TransmitterValue m_Seconds;

        public FastFoodAdaption(LordeNo.Logic.Contracts.ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IMeasuring measuring, TransmitterValue<bool> isFastFoodModeEnabled)
            : base(container, nameLocalizationInfo)
        {
            m_Measuring = measuring;
            // This flag is only read by the rules; it is not added to this container.
            m_IsFastFoodModeEnabled = isFastFoodModeEnabled;

            // The setter is empty, so this flag only reports whether the stored interval is 0.
            m_IsFactoryDefault = new TransmitterValue<bool>(this, Localization.MeasuringFastFoodAdaption,
                () => 0 == m_Measuring.FastFoodAdaptionInterval.Value,
                (b) => { },
                (Func<bool, string>)null);
            m_Minutes = new TransmitterValue(this, Localization.MeasuringFastFoodAdaptionMinutes,
                GetFastFoodAdaptionMinutes,
                new Action<double>(SetFastFoodAdaption),
                () => new GPPUnit("min", 1, 0, 0),
                measuring.FastFoodAdaptionInterval.ToDouble());
            m_Seconds = new TransmitterValue(this, Localization.MeasuringFastFoodAdaptionSeconds,
                GetFastFoodAdaptionSeconds,
                new Action<double>(SetFastFoodAdaption),
                () => new GPPUnit("s", 1, 0, 0),
                measuring.FastFoodAdaptionInterval.ToDouble());

            AddItem(m_IsFactoryDefault);
            AddItem(m_Minutes);
            AddItem(m_Seconds);
        }

        #region Implement ILogicFastFoodAdaption
        public ITransmitterValue<bool> IsFactoryDefault { get { return m_IsFactoryDefault; } }

        public ITransmitterValue ValueMinutes { get { return m_Minutes; } }

        public ITransmitterValue ValueSeconds { get { return m_Seconds; } }
        #endregion Implement ILogicFastFoodAdaption

        #region rule engine
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }
        #region getter / setter wrapper
        private double GetFastFoodAdaptionMinutes()
        {
            // Integer division gives the whole minutes, so an interval of 125 yields 2.
            var minutes = (int)(m_Measuring.FastFoodAdaptionInterval.Value) / 60;            
            return minutes;
        }

        private double GetFastFoodAdaptionSeconds()
        {
            // The remainder gives the seconds part, so an interval of 125 yields 5.
            var seconds = (int)(m_Measuring.FastFoodAdaptionInterval.Value) % 60;
            return seconds;
        }

        private void SetFastFoodAdaption(double value)
        {
            // The argument is ignored and the interval is rebuilt from both items, so minutes 2
            // and seconds 5 store 125. The ushort cast drops any fraction.
            var seconds = m_Minutes.Value * 60.0 + m_Seconds.Value;   
            m_Measuring.FastFoodAdaptionInterval.Value = (ushort)seconds;
        }        
        #endregion getter / setter wrapper
        private void AddAllRules()
        {
            // set relevant
            Rule.IfRelevantAndTrue(m_IsFastFoodModeEnabled)       
               .SetRelevant(IsFactoryDefault,
                            ValueMinutes,
                            ValueSeconds);

            // set read only
            Rule.IfRelevantAndTrue(IsFactoryDefault)
                .SetReadOnly(
                    ValueMinutes,
                    ValueSeconds);
            // set values
            Rule.IfRelevantAndTrue(IsFactoryDefault)
                .Do(m_Minutes, m_Seconds, (m, s) =>
                {
                    // Zeroing both parts makes the combined interval they describe 0, which
                    // matches the factory-default flag.
                    m.Value = 0;
                    s.Value = 0;
                });
        }
        #endregion rule engine
    }
}
