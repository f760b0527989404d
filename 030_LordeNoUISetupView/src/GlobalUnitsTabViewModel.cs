/*
 * Exposes the device's global unit selections as a setup tab. The constructor gives the base the
 * logic object and a localized header. It pairs each unit value with its physical quantity from
 * GPP and wraps the volume flow prefix as a plain enum. The parameterless constructor leaves all
 * wrappers null. UnsubscribeEvents detaches every wrapper and then the base.
 */
using System.ComponentModel;
using System.Windows;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class GlobalUnitsTabViewModel : SetupViewModelBase
    {
        public GlobalUnitsTabViewModel(ILogicGlobalUnits logicGlobalUnits)
            : base(logicGlobalUnits, global::LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTabGlobalUnitsHeader)
        {
            // Each unit wrapper takes the logic's unit value and the GPP member of the matching
            // quantity. Temperature goes with GPP.Temperature, for instance.
            UnitTemperature = new TransmitterValueUnitEnumViewModel(logicGlobalUnits.UnitTemperature, GPP.Temperature);
            UnitPressure = new TransmitterValueUnitEnumViewModel(logicGlobalUnits.UnitPressure, GPP.Pressure);
            UnitLength = new TransmitterValueUnitEnumViewModel(logicGlobalUnits.UnitLength, GPP.Length);
            UnitSoundspeed = new TransmitterValueUnitEnumViewModel(logicGlobalUnits.UnitSoundSpeed, GPP.SoundSpeed);
            // The source member is UnitViscosityKIN. The property is named UnitViscosityKin.
            UnitViscosityKin = new TransmitterValueUnitEnumViewModel(logicGlobalUnits.UnitViscosityKIN, GPP.ViscosityKIN);
            UnitDensity = new TransmitterValueUnitEnumViewModel(logicGlobalUnits.UnitDensity, GPP.Density);
            // The prefix is not tied to a GPP quantity, so it uses the generic enum wrapper.
            VolumeFlowUnitPrefix = new TransmitterValueEnumViewModel<EVolumeFlowUnitPrefix>(logicGlobalUnits.VolumeFlowUnitPrefix);
        }

#pragma warning disable 1591
        /// <summary>
        /// Gives the base only a null logic object and leaves every wrapper property null.
        /// </summary>
        public GlobalUnitsTabViewModel()
            : base(null)
        {
        }
#pragma warning restore 1591

        public string GlobalUnitsHeader
        {
            get
            {
                // In the designer the literal "Global Units" is shown. Otherwise the same resource
                // string passed to the base constructor is returned.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "Global Units";
                }

                return global::LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTabGlobalUnitsHeader;
            }
        }

        public TransmitterValueUnitEnumViewModel UnitTemperature { get; private set; }
        public TransmitterValueUnitEnumViewModel UnitPressure { get; private set; }
        public TransmitterValueUnitEnumViewModel UnitLength { get; private set; }
        public TransmitterValueUnitEnumViewModel UnitSoundspeed { get; private set; }
        public TransmitterValueUnitEnumViewModel UnitViscosityKin { get; private set; }
        public TransmitterValueUnitEnumViewModel UnitDensity { get; private set; }
        public TransmitterValueEnumViewModel<EVolumeFlowUnitPrefix> VolumeFlowUnitPrefix { get; private set; }

        /// <summary>
        /// Detaches the six unit wrappers and the prefix wrapper, then calls the base cleanup last.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            UnitTemperature.UnsubscribeEvents();
            UnitPressure.UnsubscribeEvents();
            UnitLength.UnsubscribeEvents();
            UnitSoundspeed.UnsubscribeEvents();
            UnitViscosityKin.UnsubscribeEvents();
            UnitDensity.UnsubscribeEvents();
            VolumeFlowUnitPrefix.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }
    }
}
