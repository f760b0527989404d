/*
 * Exposes the transmitter's totalizer settings as transmitter values held in this container and
 * links two of them to their default switches. Initialize builds one value per ITotalizer setting,
 * most of them straight from the source setting. The increment timeout instead gets lambdas that
 * convert between double and the source's ushort, a fixed unit labelled "s", and limits converted
 * to double. AddRules then adds relevance rules that tie precision digits and increment timeout to
 * their default flags before the base rules run.
 */
namespace LordeNo.Logic
{
    using LordeNo.MediaLibraries;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;
    using LordeNo.Contracts.Common;
    using LordeNo.Logic.Common;
    using LordeNo.Localization;

    public class TotalizerSettings : TransmitterItemContainerBase, ILogicTotalizer
    {
        /// <summary>
        /// Source of every setting; the increment timeout lambdas read and write it each time they
        /// run.
        /// </summary>
        private readonly ITotalizer m_Totalizer;

        public TotalizerSettings(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ITotalizer totalizer)
            : base(container, nameLocalizationInfo, true)
        {
            m_Totalizer = totalizer;
            // Initialize relies on m_Totalizer, so the assignment has to come first.
            Initialize();
        }

        #region ILogicTotalizer Members

        public ITransmitterValue<uint> PrecisionDigits => m_PrecisionDigits;

        /// <summary>
        /// Non-generic, unlike its neighbours, because the timeout is handled as a double with a
        /// unit and limits.
        /// </summary>
        public ITransmitterValue IncrementTimeout => m_IncrementTimeOut;

        /// <summary>
        /// Backed by m_IsAutoPrecision, which wraps the source's PrecisionDigitsUseDefault; the
        /// precision rule reads it under this property name.
        /// </summary>
        public ITransmitterValue<bool> IsDefaultPrecision => m_IsAutoPrecision;

        public ITransmitterValue<bool> IsFactoryDefaultIncrementTimeout => m_IsDefaultIncrementTime;

        public ITransmitterValue<bool> IsRecallLastValuesEnabled => m_IsRecallLastValuesEnabled;

        public ITransmitterValue<bool> IsWrappingValuesEnabled => m_IsWrappingValuesEnabled;

        public ITransmitterValue<bool> IsVolumeAndHeatTotalizingEnabled => m_IsVolumeAndHeatTotalizingEnabled;

        public ITransmitterValue<bool> IsShowDifferenceEnabled => m_IsShowDifferenceEnabled;

        public ITransmitterValue<bool> IsShowTotalsOnLowerDisplayLineEnabled => m_IsShowTotalsOnLowerDisplayLineEnabled;

        public ITransmitterValue<bool> IsAutoToggleEnabled => m_IsAutoToggleEnabled;

        #endregion

        public override void AddRules()
        {
            // Adds this container's two relevance rules before handing over to the base class's
            // rules.
            AddAllRules();

            base.AddRules();
        }

        // Settings those values come from the observed transmitter
        private TransmitterValue<uint> m_PrecisionDigits;

        private TransmitterValue m_IncrementTimeOut;

        private TransmitterValue<bool> m_IsAutoPrecision;

        private TransmitterValue<bool> m_IsDefaultIncrementTime;

        private TransmitterValue<bool> m_IsRecallLastValuesEnabled;

        private TransmitterValue<bool> m_IsWrappingValuesEnabled;

        private TransmitterValue<bool> m_IsVolumeAndHeatTotalizingEnabled;

        private TransmitterValue<bool> m_IsShowDifferenceEnabled;

        private TransmitterValue<bool> m_IsShowTotalsOnLowerDisplayLineEnabled;

        private TransmitterValue<bool> m_IsAutoToggleEnabled;

        private void Initialize()
        {
            m_IsAutoPrecision = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsAutoPrecision,
                m_Totalizer.PrecisionDigitsUseDefault);

            m_PrecisionDigits = new TransmitterValue<uint>(
                this,
                Localization.TotalizerPrecisionDigits,
                m_Totalizer.PrecisionDigits);

            // The getter widens the source ushort to double, and the setter casts back with
            // (ushort), which drops any fraction, so 2.7 is written as 2. The unit is fixed as one
            // labelled "s", and the limits are the source setting's own, converted to double.
            m_IncrementTimeOut = new TransmitterValue(
                this,
                Localization.TotalizerIncrementTime,
                () => m_Totalizer.IncrementTimeout.Value,
                d => m_Totalizer.IncrementTimeout.Value = (ushort)d,
                () => new GPPUnit("s", 1, 0, 0),
                MinMaxContainerExtension.ToDouble(m_Totalizer.IncrementTimeout));

            m_IsDefaultIncrementTime = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsDefaultIncrementTime,
                m_Totalizer.IncrementTimeoutUseDefault);

            m_IsRecallLastValuesEnabled = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsRecallLastValue,
                m_Totalizer.IsRecallLastValuesEnabled);

            m_IsWrappingValuesEnabled = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsWrappingValues,
                m_Totalizer.IsWrappingValuesEnabled);

            m_IsVolumeAndHeatTotalizingEnabled = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsVolumeAndHeatTotalizing,
                m_Totalizer.IsVolumeAndHeatTotalizingEnabled);

            m_IsShowDifferenceEnabled = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsShowDifference,
                m_Totalizer.IsShowDifferenceEnabled);

            m_IsShowTotalsOnLowerDisplayLineEnabled = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsShowTotalsOnLowerDisplay,
                m_Totalizer.IsShowTotalsOnLowerDisplayLineEnabled);

            m_IsAutoToggleEnabled = new TransmitterValue<bool>(
                this,
                Localization.TotalizerIsAutoToggle,
                m_Totalizer.IsAutoToggleTotalizerEnabled);

            // Registration order differs from construction order: precision digits are added
            // first, although the default-precision flag was created first.
            AddItem(m_PrecisionDigits);
            AddItem(m_IncrementTimeOut);
            AddItem(m_IsAutoPrecision);
            AddItem(m_IsDefaultIncrementTime);
            AddItem(m_IsRecallLastValuesEnabled);
            AddItem(m_IsWrappingValuesEnabled);
            AddItem(m_IsVolumeAndHeatTotalizingEnabled);
            AddItem(m_IsShowDifferenceEnabled);
            AddItem(m_IsShowTotalsOnLowerDisplayLineEnabled);
            AddItem(m_IsAutoToggleEnabled);
        }

        private void AddAllRules()
        {
            // Makes PrecisionDigits relevant when IsDefaultPrecision is relevant and false, so
            // turning off default precision brings the digit count into play.
            this.Rule.IfRelevantAndFalse(IsDefaultPrecision).SetRelevant(PrecisionDigits);
            // The same pattern applies to the timeout: with the factory-default flag relevant and
            // false, IncrementTimeout becomes relevant.
            this.Rule.IfRelevantAndFalse(IsFactoryDefaultIncrementTimeout).SetRelevant(IncrementTimeout);
        }
    }
}
