/*
 * Wraps three measurement-mode settings of a transmitter, each bound to a property of the
 * override-usage source given to the constructor. The values are built once in the constructor,
 * exposed through read-only properties and handed to AddItem in the same order.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Set of measurement modes for the transmitter.
    /// </summary>
    public class ModesProxy : TransmitterItemContainerBase
    {
        #region Constructors

        public ModesProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IOverrideUsage overrideUsage)
            : base(container, nameLocalizationInfo, true)
        {
            StartMeasureMode = new TransmitterValue<EStartMeasureMode>(this, Localization.MeasurementPerformanceStartWith, overrideUsage.StartMeasMode);
            IsOnlyThisStartMeasureMode = new TransmitterValue<bool>(this, Localization.MeasurementPerformanceStartWithOnlyThisMode, overrideUsage.StartMeasModeOnlyThisMode);
            // Unlike the other two, the turbulence setting is built as a UsageTransmitterValue,
            // yet it is exposed as a TransmitterValue<EUsage> through TurbolenceMode.
            TurbolenceMode = new UsageTransmitterValue(this, Localization.MeasurementPerformanceTurbolenceMode, overrideUsage.DSPTurbulentMode);

            AddItem(StartMeasureMode);
            AddItem(IsOnlyThisStartMeasureMode);
            AddItem(TurbolenceMode);
        }

        #endregion

        #region Public Properties

        public TransmitterValue<EStartMeasureMode> StartMeasureMode { get; private set; }
        public TransmitterValue<bool> IsOnlyThisStartMeasureMode { get; private set; }
        public TransmitterValue<EUsage> TurbolenceMode { get; private set; }

        #endregion
    }
}
