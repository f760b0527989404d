/*
 * Presents the logger's storage rates and per-channel storage options, and chooses which rate
 * fields are visible from the start-time setting and the FastFood flag. Initialize creates one
 * StorageOptions child per entry of the setup's list, then four rate values. StorageRate and
 * TriggeredStorageRate both read and write m_LoggerSetup.StorageRate, and their setters are
 * guarded so only the one matching the current start time writes. AddRules registers relevance
 * rules that mirror those guards.
 */
using System.Collections.Generic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Common;

namespace LordeNo.Logic
{
    public class RateAndActivation : TransmitterItemContainerBase, ILogicRateAndActivation
    {
        private readonly ILoggerSetup m_LoggerSetup;
        private readonly TransmitterUnitSelector m_UnitSelector;
        /// <summary>
        /// Supplied by the parent and shared with other sections; both the setter guards and the
        /// relevance rules read it.
        /// </summary>
        private readonly ITransmitterValue<ELoggerStartTime> m_TimeToStartLogger;
        private readonly ITransmitterValue<bool> m_IsFastFoodEquipped;

        private TransmitterValue m_StorageRate;
        private TransmitterValue m_FastFoodStorageRate;
        private TransmitterValue m_TriggeredStorageRate;
        private TransmitterValue m_UntriggeredStorageRate;
        private IList<ILogicStorageOptions> m_StorageOptionsList;

        public RateAndActivation(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup, ITransmitterValue<ELoggerStartTime> timeToStartLogger, ITransmitterValue<bool> isFastFoodEquipped,
            TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_LoggerSetup = loggerSetup;
            m_TimeToStartLogger = timeToStartLogger;
            m_IsFastFoodEquipped = isFastFoodEquipped;
            m_UnitSelector = unitSelector;
            Initialize();
        }

        public ITransmitterValue StorageRate
        {
            get { return m_StorageRate; }
        }

        public ITransmitterValue TriggeredStorageRate
        {
            get { return m_TriggeredStorageRate; }
        }

        public ITransmitterValue UntriggeredStorageRate
        {
            get { return m_UntriggeredStorageRate; }
        }
        public ITransmitterValue FastFoodStorageRate
        {
            get { return m_FastFoodStorageRate; }
        }

        public IList<ILogicStorageOptions> StorageOptionsList
        {
            get { return m_StorageOptionsList; }
        }

        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        private void Initialize()
        {
            // Storage options are added before the rate values, so they come first in this
            // container's item order; an empty setup list yields no storage option children.
            var storageOptions = new List<ILogicStorageOptions>();
            foreach (var item in m_LoggerSetup.StorageOptionsList)
            {
                // item.ChannelId is read now, while the header text stays deferred in the lambda,
                // so each child gets the channel of its own list entry.
                var storageOption = new StorageOptions(this, new LocalizationInfo(() => Setup.StorageOptionsContainer, item.ChannelId), item);
                storageOptions.Add(storageOption);
                AddItem(storageOption);
            }
            m_StorageOptionsList = storageOptions;

            // The value and the unit are fetched through delegates on every access, so a changed
            // setup rate or GPP unit shows without rebuilding this value.
            m_StorageRate = new TransmitterValue(
                this,
                Localization.LoggerSettingsStorageRate,
                () => m_LoggerSetup.StorageRate.Value,
                SetStorageRate,
                () => m_UnitSelector.GetUnit(m_LoggerSetup.StorageRate.Unit.GPP),
                m_LoggerSetup.StorageRate,
                false
            );

            // Unlike the other rates, its unit comes straight from the FastFood rate's own Unit,
            // not through the unit selector.
            m_FastFoodStorageRate = new TransmitterValue(
                this,
                Localization.LoggerSettingsFastfoodStorageRate,
                m_LoggerSetup.FastFoodStorageRate,
                GetFastStorageRateUnit,
                false
            );

            // Uses the same getter and unit as m_StorageRate and differs only in its setter, so
            // both always display the same number.
            m_TriggeredStorageRate = new TransmitterValue(
                this,
                Localization.LoggerSettingsTriggeredStorageRate,
                () => m_LoggerSetup.StorageRate.Value,
                SetTriggeredStorageRate,
                () => m_UnitSelector.GetUnit(m_LoggerSetup.StorageRate.Unit.GPP),
                m_LoggerSetup.StorageRate,
                false
            );

            m_UntriggeredStorageRate = new TransmitterValue(
                this, 
                Localization.LoggerSettingsUntriggeredStorageRate,
                m_UnitSelector,
                m_LoggerSetup.UntriggeredStorageRate,
                string.Empty,
                false
            );

            AddItem(m_StorageRate);
            AddItem(m_FastFoodStorageRate);
            AddItem(m_TriggeredStorageRate);
            AddItem(m_UntriggeredStorageRate);
        }

        /// <summary>
        /// Writes only when the start time is not Triggered. For example, with start time
        /// Triggered, setting 10 here leaves StorageRate.Value unchanged, while the same 10 set
        /// through SetTriggeredStorageRate is stored.
        /// </summary>
        private void SetStorageRate(double value)
        {
            if (ELoggerStartTime.Triggered != m_TimeToStartLogger.Value)
            {
                m_LoggerSetup.StorageRate.Value = value;
            }
        }

        private void SetTriggeredStorageRate(double value)
        {
            if (ELoggerStartTime.Triggered == m_TimeToStartLogger.Value)
            {
                m_LoggerSetup.StorageRate.Value = value;
            }
        }

        private IUnit GetFastStorageRateUnit()
        {
            return m_LoggerSetup.FastFoodStorageRate.Unit;
        }

        /// <summary>
        /// The last two rules test the start time with opposite outcomes, so these rules make at
        /// most one of the two rate groups relevant, matching the setter guards.
        /// </summary>
        private void AddAllRules()
        {
            Rule.IfRelevantAndTrue(m_IsFastFoodEquipped)
                .SetRelevant(FastFoodStorageRate);

            Rule.IfRelevantAndEquals(m_TimeToStartLogger, ELoggerStartTime.Triggered)
                .SetRelevant(TriggeredStorageRate, UntriggeredStorageRate);

            Rule.IfRelevantAndEqualsNot(m_TimeToStartLogger, ELoggerStartTime.Triggered)
                .SetRelevant(StorageRate);
        }
    }
}
