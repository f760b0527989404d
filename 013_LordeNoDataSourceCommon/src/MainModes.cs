/*
 * Exposes a raw global-setup record of main operating modes as observable properties for the data
 * source layer. The constructor first fills in any missing norm-condition records on the raw
 * object. It then binds one property per mode flag: each getter reads a field of that record, and
 * each setter writes it through the inherited SetValue. Flags that depend on device hardware are
 * wrapped in Optional, with availability taken from the device description. Three norm-condition
 * models are then built over the same record, sharing the change handler, so every holder of that
 * record sees the writes.
 */
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Models.Setup.GlobalSetup;

namespace LordeNo.DataSource.Common
{
    internal class MainModes : ModelBase, IMainModes
    {
        /// <summary>
        /// The passed mainModes record is modified in place before any property is bound, while
        /// device is only read to decide which optional flags are available.
        /// </summary>
        public MainModes(GlobalSetupsMainModes mainModes, DataChangedHandler dataChangedHandler, DeviceDescription device)
            : base(dataChangedHandler)
        {
            // True when at least one process output has a relevant current-output type set to that
            // mode. A device with no process outputs gives false, because Any on an empty sequence
            // returns false.
            var hasModeJE8osWithoutMeasure = device.ProcessOutputs.Any(po => po.CurrentOutputType.IsRelevant && po.CurrentOutputType.Property == ECurrentOutputType.j_E8os_WithoutMeasure);
            // The flag is read once here, so availability of the fast-food property is fixed for
            // the lifetime of this object.
            var isFastFoodEquipped = device.MiscEquipment.IsFastFoodEquipped.Value;

            // The gas fallback copies the record's own top-level NormPressure and NormTemperature,
            // whereas the HPI and analytics fallbacks use fixed values of 1.0 and 0.0. These
            // checks must run before the NormConditions models at the end, which are handed these
            // records.
            if (mainModes.GasNormConditions == null)
            {
                mainModes.GasNormConditions = new StdNormConditions { NormPressure = mainModes.NormPressure, NormTemperature = mainModes.NormTemperature };
            }
            if (mainModes.HpiNormConditions == null)
            {
                mainModes.HpiNormConditions = new StdNormConditions { NormPressure = 1.0, NormTemperature = 0.0 };
            }
            if (mainModes.AnalyticsNormConditions == null)
            {
                mainModes.AnalyticsNormConditions = new StdNormConditions { NormPressure = 1.0, NormTemperature = 0.0 };
            }


            // main modes
            IsProgramProtectionEnabled = new FluxusProperty<bool>("IsProgramProtectionEnabled",
               v => SetValue(ref mainModes.isProgramProtection, v), () => mainModes.isProgramProtection, ArmFluxusDefaults.Values.User.BoolFalse);

            // Unlike the boolean flags, reads go through CheckNullString rather than returning the
            // raw field directly.
            ProgramProtectionCode = new FluxusPropertyWithString("ProgramProtectionCode",
                    v => SetValue(ref mainModes.ProgramProtectionCode, v), () => CheckNullString(mainModes.ProgramProtectionCode), 6, null);

            IsGasMeasureEnabled = new FluxusProperty<bool>("IsGasMeasureEnabled",
               v => SetValue(ref mainModes.isGASmeasEnab, v), () => mainModes.isGASmeasEnab, ArmFluxusDefaults.Usages.GasMeasure.AsBool);

            IsHpiMeasureEnabled = new FluxusProperty<bool>("IsHpiMeasureEnabled",
               v => SetValue(ref mainModes.isHPImeasEnab, v), () => mainModes.isHPImeasEnab, ArmFluxusDefaults.Usages.HPIMeasure.AsBool);

            IsConcentrationMeasureEnabled = new FluxusProperty<bool>("IsConcentrationMeasureEnabled",
               v => SetValue(ref mainModes.isKNZmeasEnab, v), () => mainModes.isKNZmeasEnab, ArmFluxusDefaults.Values.User.BoolFalse);

            IsWaveInjectorEnabled = new FluxusProperty<bool>("IsWaveInjectorEnabled",
               v => SetValue(ref mainModes.isWIJEnab, v), () => mainModes.isWIJEnab, ArmFluxusDefaults.Values.User.BoolFalse);

            // The inner property is created and bound even when the device lacks the equipment.
            // Only the Optional's availability flag, isFastFoodEquipped, decides whether callers
            // should use it.
            IsFastFoodModeEnabled = new Optional<IFluxusProperty<bool>>(new FluxusProperty<bool>("IsFastFoodModeEnabled",
               v => SetValue(ref mainModes.isFastFoodMeasEnab, v), () => mainModes.isFastFoodMeasEnab, ArmFluxusDefaults.Values.User.BoolFalse), isFastFoodEquipped);

            IsPigDetectionModeEnabled = new FluxusProperty<bool>("IsPigDetectionModeEnabled",
               v => SetValue(ref mainModes.isPIGdetectionEnab, v), () => mainModes.isPIGdetectionEnab, ArmFluxusDefaults.Usages.PigDetection.AsBool);

            IsFlowDirectionModeEnabled = new FluxusProperty<bool>("IsFlowDirectionModeEnabled",
               v => SetValue(ref mainModes.isFlowDirModeEnab, v), () => mainModes.isFlowDirModeEnab, ArmFluxusDefaults.Values.User.BoolFalse);

            // Available only when the device description reports a portable device.
            IsMeasureOnPowerOnEnabled = new Optional<IFluxusProperty<bool>>(new FluxusProperty<bool>("IsMeasureOnPowerOnEnabled",
               v => SetValue(ref mainModes.isMeasureOnPowerOnEnab, v), () => mainModes.isMeasureOnPowerOnEnab, ArmFluxusDefaults.Values.User.BoolFalse), device.IsPortableDevice.Value);

            IsDelayedMeasureEnabled = new Optional<IFluxusProperty<bool>>(new FluxusProperty<bool>("IsDelayedMeasureEnabled",
               v => SetValue(ref mainModes.isDelayedMeasureEnab, v), () => mainModes.isDelayedMeasureEnab, ArmFluxusDefaults.Values.User.BoolFalse), device.IsDelayedMeasureEquipped.Value);

            // Availability comes from the process-output check at the top of the constructor.
            IsCurrentLoopsAsActiveEnabled = new Optional<IFluxusProperty<bool>>(new FluxusProperty<bool>("IsCurrentLoopsAsActiveEnabled",
               v => SetValue(ref mainModes.isCurrentLoopsActive, v), () => mainModes.isCurrentLoopsActive, ArmFluxusDefaults.Values.User.BoolFalse), hasModeJE8osWithoutMeasure);

            IsAutoLightOffEnabled = new FluxusProperty<bool>("IsAutoLightOffEnabled",
               v => SetValue(ref mainModes.isAutoLightOffEnab, v), () => mainModes.isAutoLightOffEnab, ArmFluxusDefaults.Values.User.BoolFalse);

            // main mode models
            StdGasConditions = new NormConditions(mainModes.GasNormConditions, NormConditions.NormConditionType.Gas, dataChangedHandler);
            // Each model receives the same dataChangedHandler as this object, so edits to norm
            // conditions are reported through the same path as the mode flags.
            StdHpiConditions = new NormConditions(mainModes.HpiNormConditions, NormConditions.NormConditionType.Hpi, dataChangedHandler);
            StdAnalyticsConditions = new NormConditions(mainModes.AnalyticsNormConditions, NormConditions.NormConditionType.Analytics, dataChangedHandler);
        }

        /// <summary>
        /// All properties have private setters and are assigned only in the constructor, so their
        /// bindings to the raw record never change after construction.
        /// </summary>
        public IFluxusProperty<bool> IsProgramProtectionEnabled { get; private set; }
        public IFluxusPropertyWithString ProgramProtectionCode { get; private set; }
        public IFluxusProperty<bool> IsGasMeasureEnabled { get; private set; }
        public IFluxusProperty<bool> IsHpiMeasureEnabled { get; private set; }
        public IFluxusProperty<bool> IsConcentrationMeasureEnabled { get; private set; }
        public IFluxusProperty<bool> IsWaveInjectorEnabled { get; private set; }
        public Optional<IFluxusProperty<bool>> IsFastFoodModeEnabled { get; private set; }
        public IFluxusProperty<bool> IsPigDetectionModeEnabled { get; private set; }
        public IFluxusProperty<bool> IsFlowDirectionModeEnabled { get; private set; }
        public Optional<IFluxusProperty<bool>> IsMeasureOnPowerOnEnabled { get; private set; }
        public Optional<IFluxusProperty<bool>> IsDelayedMeasureEnabled { get; private set; }
        public Optional<IFluxusProperty<bool>> IsCurrentLoopsAsActiveEnabled { get; private set; }
        public IFluxusProperty<bool> IsAutoLightOffEnabled { get; private set; }

        /// <summary>
        /// These are never built over a null record, because the constructor replaces missing
        /// norm-condition records before creating them.
        /// </summary>
        public INormConditions StdGasConditions { get; private set; }
        public INormConditions StdHpiConditions { get; private set; }
        public INormConditions StdAnalyticsConditions { get; private set; }
    }
}
