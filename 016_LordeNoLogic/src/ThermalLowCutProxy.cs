/*
 * Exposes the thermal low-cut settings of an ultrasonic channel, a usage flag and a temperature
 * difference, as a two-item container.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class ThermalLowCutProxy : TransmitterItemContainerBase
    {
        #region ThermalLowCutProxy

        public ThermalLowCutProxy(ITransmitterItemContainer container,
                                  LocalizationInfo nameLocalizationInfo,
                                  IUltrasonicChannel channel)
            : base(container, nameLocalizationInfo, true)
        {
            Initialize(channel);
        }

        #endregion ThermalLowCutProxy

        #region properties

        public TransmitterValue<EUsage> Usage { get; private set; }


        public TransmitterValue TemperatureDifference { get; private set; }

        #endregion properties

        #region private methods

        private void Initialize(IUltrasonicChannel channel)
        {
            // The low-cut object is reached through channel.Btu only once, so both values stay
            // bound to the instance found at construction; a null Btu or low-cut throws here.
            var thermalLowCut = channel.Btu.TempDiffLowCut;

            Usage = new UsageTransmitterValue(this, Localization.CommonUsage, thermalLowCut.Usage);

            // The unit lambda creates a new kelvin unit on every call instead of going through a
            // TransmitterUnitSelector, as the calibration proxies do.
            TemperatureDifference = new TransmitterValue(this, Localization.ThermalLowCutTempDiff,
                                                         thermalLowCut.TempDiff,
                                                         () => new GPPUnit("K", 1, 0, 2));

            AddItem(Usage);
            AddItem(TemperatureDifference);
        }

        #endregion private methods
    }
}
