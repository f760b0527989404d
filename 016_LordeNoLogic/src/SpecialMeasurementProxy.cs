/*
 * Groups six usage switches from an override-usage object into one container, with one
 * UsageTransmitterValue per switch. Each value is built from the matching property of the supplied
 * object and registered in creation order. The object is not stored in a field of this class.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class SpecialMeasurementProxy : TransmitterItemContainerBase
    {
        #region SpecialMeasurementProxy

        public SpecialMeasurementProxy(ITransmitterItemContainer container,
                                       LocalizationInfo nameLocalizationInfo,
                                       IOverrideUsage overrideUsage)
            : base(container, nameLocalizationInfo, true)
        {
            Initialize(overrideUsage);
        }

        #endregion SpecialMeasurementProxy

        #region properties

        /// <summary>
        /// UsageTransmitterValue instances are assigned to these TransmitterValue&lt;EUsage&gt;
        /// properties, so any replacement type must stay assignable to that type.
        /// </summary>
        public TransmitterValue<EUsage> GainDamping { get; private set; }

        public TransmitterValue<EUsage> SoundspeedToTemperature { get; private set; }

        public TransmitterValue<EUsage> WindowAdjustment { get; private set; }

        public TransmitterValue<EUsage> SiCnr { get; private set; }

        public TransmitterValue<EUsage> TlMaxMean { get; private set; }

        public TransmitterValue<EUsage> TransmitterEnergyFixedHi { get; private set; }

        #endregion properties

        #region private methods

        /// <summary>
        /// Several source names differ from the property names: Sound2TempUsage backs
        /// SoundspeedToTemperature, WindowAdjustUsage backs WindowAdjustment, SiCNRUsage backs
        /// SiCnr and TransmEnergyFixedHiUsage backs TransmitterEnergyFixedHi. A rename on either
        /// side has to be matched by hand.
        /// </summary>
        private void Initialize(IOverrideUsage overrideUsage)
        {
            GainDamping = new UsageTransmitterValue(this,
                                                    Localization.SpecialMeasurementSettingsGainDamping,
                                                    overrideUsage.GainDampingUsage);

            SoundspeedToTemperature = new UsageTransmitterValue(
              this,
              Localization.SpecialMeasurementSettingsSoundspeedToTemperature,
              overrideUsage.Sound2TempUsage);

            WindowAdjustment = new UsageTransmitterValue(this,
                                                         Localization.SpecialMeasurementSettingsWindowAdjustment,
                                                         overrideUsage.WindowAdjustUsage);

            SiCnr = new UsageTransmitterValue(this, Localization.SpecialMeasurementSettingsSiCnr,
                                              overrideUsage.SiCNRUsage);

            TlMaxMean = new UsageTransmitterValue(this,
                                                  Localization.SpecialMeasurementSettingsTlMaxMean,
                                                  overrideUsage.TlMaxMeanUsage);

            TransmitterEnergyFixedHi = new UsageTransmitterValue(this,
                                                                 Localization.SpecialMeasurementSettingsTransmitterEnergyFixedHi,
                                                                 overrideUsage.TransmEnergyFixedHiUsage);

            AddItem(GainDamping);
            AddItem(SoundspeedToTemperature);
            AddItem(WindowAdjustment);
            AddItem(SiCnr);
            AddItem(TlMaxMean);
            AddItem(TransmitterEnergyFixedHi);
        }

        #endregion private methods
    }
}
