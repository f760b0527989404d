/*
 * Presents a transmitter's description as bindable values. The constructor reads each field of the
 * given device description and wraps it in a string, bool or enum value view model. The fields are
 * grouped as identification and dates, module modes and power supply, miscellaneous equipment, and
 * communication equipment. Each wrapper is created once, and the private setters keep it from
 * being replaced later. UnsubscribeEvents hands off to Unsubscribe, which calls UnsubscribeEvents
 * on the same set of wrappers the constructor builds.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class DeviceSettingsTabViewModel : ViewModelBase
    {
        /// <summary>
        /// The base receives an empty string. The nested MiscEquipment and CommunicationEquipment
        /// objects are read without checks, so a null there throws a NullReferenceException partway
        /// through construction.
        /// </summary>
        public DeviceSettingsTabViewModel(ILogicDeviceDescription deviceDescription)
            : base(string.Empty)
        {
            // A fresh localization object is created per instance, not shared, and is exposed for
            // the view's labels.
            Localization = new TransmitterLocalization();

            // Identification and date fields are all exposed as strings, so they are shown exactly
            // as the description supplies them.
            DeviceSerialNumber = new TransmitterValueStringViewModel(deviceDescription.SerialNumber);
            FirmwareVersion = new TransmitterValueStringViewModel(deviceDescription.FirmwareVersion);
            BuildDate = new TransmitterValueStringViewModel(deviceDescription.BuildDate);
            ProductionDate = new TransmitterValueStringViewModel(deviceDescription.ProductionDate);
            ConfigurationDate = new TransmitterValueStringViewModel(deviceDescription.ConfigurationDate);

            // The source member is IsUserUpdateProtectionActive. The wrapper keeps the shorter
            // name IsUpdateProtectionActive.
            IsUpdateProtectionActive = new TransmitterValueBoolViewModel(deviceDescription.IsUserUpdateProtectionActive);

            // Each enum wrapper is typed by the enum of its source value, so DeviceType, the
            // module modes and PowerSupply each get their own enum type.
            DeviceType = new TransmitterValueEnumViewModel<EDeviceType>(deviceDescription.DeviceType);

            PioxMode = new TransmitterValueEnumViewModel<EPioxMode>(deviceDescription.PioxModule);
            HpiMode = new TransmitterValueEnumViewModel<EHpiMode>(deviceDescription.HpiModule);
            FrontEndMode = new TransmitterValueEnumViewModel<EFrontEndMode>(deviceDescription.FrontEndModule);
            // TransducerType sits among the enum-typed module values but is wrapped as a string,
            // matching its source.
            TransducerType = new TransmitterValueStringViewModel(deviceDescription.TransducerType);
            PowerSupply = new TransmitterValueEnumViewModel<EPowerSupplyType>(deviceDescription.PowerSupply);
            IsGasEquipped = new TransmitterValueBoolViewModel(deviceDescription.IsGasEquipped);
            IsPortableDevice = new TransmitterValueBoolViewModel(deviceDescription.IsPortableDevice);
            IsLowCostFluxus = new TransmitterValueBoolViewModel(deviceDescription.IsLowCostFluxus);
            IsCrtActive = new TransmitterValueBoolViewModel(deviceDescription.IsCrtActive);

            // The equipment flags come from the MiscEquipment sub-object, not from the description
            // itself.
            IsWaveInjectorEquipped = new TransmitterValueBoolViewModel(deviceDescription.MiscEquipment.IsWaveInjectorEquipped);
            IsNoiseTrekEquipped = new TransmitterValueBoolViewModel(deviceDescription.MiscEquipment.IsNoiseTrekEquipped);
            IsConcentrationEquipped = new TransmitterValueBoolViewModel(deviceDescription.MiscEquipment.IsConcentrationEquipped);
            IsFastFoodEquipped = new TransmitterValueBoolViewModel(deviceDescription.MiscEquipment.IsFastFoodEquipped);

            // The communication sub-object is read once into a local and then reused for all of
            // its fields below.
            var communicationEquipment = deviceDescription.CommunicationEquipment;
            FieldbusType = new TransmitterValueEnumViewModel<EFieldbusType>(communicationEquipment.FieldbusModule);
            FieldbusVersion = new TransmitterValueStringViewModel(communicationEquipment.FieldbusVersion);
            FieldbusRevision = new TransmitterValueStringViewModel(communicationEquipment.FieldbusRevision);
            // The source is IsInputsViaFieldbusSupported. The exposed name shortens it to
            // IsInputsViaBusSupported.
            IsInputsViaBusSupported = new TransmitterValueBoolViewModel(communicationEquipment.IsInputsViaFieldbusSupported);
            IsEthernetEquipped = new TransmitterValueBoolViewModel(communicationEquipment.IsEthernetEquipped);
            IsUsbHostEquipped = new TransmitterValueBoolViewModel(communicationEquipment.IsUsbHostEquipped);
            IsUsbDeviceEquipped = new TransmitterValueBoolViewModel(communicationEquipment.IsUsbDeviceEquipped);
            IsSerialPortEquipped = new TransmitterValueBoolViewModel(communicationEquipment.IsSerialPortEquipped);
            IsDebugPortEquipped = new TransmitterValueBoolViewModel(communicationEquipment.IsDebugPortEquipped);
        }

        /// <summary>
        /// Set once in the constructor. The private setter keeps bindings pointed at the same
        /// instance.
        /// </summary>
        public TransmitterLocalization Localization { get; private set; }

        /// <summary>
        /// Every wrapper property below is assigned in the constructor and never reassigned, so
        /// Unsubscribe can call it without null checks.
        /// </summary>
        public TransmitterValueStringViewModel DeviceSerialNumber { get; private set; }
        public TransmitterValueStringViewModel FirmwareVersion { get; private set; }
        public TransmitterValueStringViewModel BuildDate { get; private set; }
        public TransmitterValueStringViewModel ProductionDate { get; private set; }
        public TransmitterValueStringViewModel ConfigurationDate { get; private set; }

        public TransmitterValueBoolViewModel IsUpdateProtectionActive { get; private set; }

        public TransmitterValueEnumViewModel<EDeviceType> DeviceType { get; private set; }
        public TransmitterValueEnumViewModel<EPioxMode> PioxMode { get; private set; }
        public TransmitterValueEnumViewModel<EHpiMode> HpiMode { get; private set; }
        public TransmitterValueEnumViewModel<EFrontEndMode> FrontEndMode { get; private set; }
        public TransmitterValueStringViewModel TransducerType { get; private set; }
        public TransmitterValueEnumViewModel<EPowerSupplyType> PowerSupply { get; private set; }
        public TransmitterValueBoolViewModel IsGasEquipped { get; private set; }
        public TransmitterValueBoolViewModel IsPortableDevice { get; private set; }
        public TransmitterValueBoolViewModel IsLowCostFluxus { get; private set; }
        public TransmitterValueBoolViewModel IsCrtActive { get; private set; }

        public TransmitterValueBoolViewModel IsWaveInjectorEquipped { get; private set; }
        public TransmitterValueBoolViewModel IsNoiseTrekEquipped { get; private set; }

        public TransmitterValueBoolViewModel IsConcentrationEquipped { get; private set; }
        public TransmitterValueBoolViewModel IsFastFoodEquipped { get; private set; }

        public TransmitterValueEnumViewModel<EFieldbusType> FieldbusType { get; private set; }
        public TransmitterValueStringViewModel FieldbusVersion { get; private set; }
        public TransmitterValueStringViewModel FieldbusRevision { get; private set; }

        public TransmitterValueBoolViewModel IsInputsViaBusSupported { get; private set; }

        public TransmitterValueBoolViewModel IsEthernetEquipped { get; private set; }

        public TransmitterValueBoolViewModel IsUsbHostEquipped { get; private set; }
        public TransmitterValueBoolViewModel IsUsbDeviceEquipped { get; private set; }

        public TransmitterValueBoolViewModel IsSerialPortEquipped { get; private set; }
        public TransmitterValueBoolViewModel IsDebugPortEquipped { get; private set; }

        /// <summary>
        /// Internal entry point for the owner to detach every wrapper when the view model is
        /// discarded. It only forwards to Unsubscribe.
        /// </summary>
        internal void UnsubscribeEvents()
        {
            Unsubscribe();
        }

        /// <summary>
        /// Every wrapper created in the constructor appears here in the same grouping. A property
        /// added to the constructor but not listed here is never detached.
        /// </summary>
        private void Unsubscribe()
        {
            DeviceSerialNumber.UnsubscribeEvents();
            FirmwareVersion.UnsubscribeEvents();
            BuildDate.UnsubscribeEvents();
            ProductionDate.UnsubscribeEvents();
            ConfigurationDate.UnsubscribeEvents();

            IsUpdateProtectionActive.UnsubscribeEvents();

            DeviceType.UnsubscribeEvents();
            PioxMode.UnsubscribeEvents();
            HpiMode.UnsubscribeEvents();
            FrontEndMode.UnsubscribeEvents();
            TransducerType.UnsubscribeEvents();
            PowerSupply.UnsubscribeEvents();
            IsGasEquipped.UnsubscribeEvents();
            IsPortableDevice.UnsubscribeEvents();
            IsLowCostFluxus.UnsubscribeEvents();
            IsCrtActive.UnsubscribeEvents();

            IsWaveInjectorEquipped.UnsubscribeEvents();
            IsNoiseTrekEquipped.UnsubscribeEvents();

            IsConcentrationEquipped.UnsubscribeEvents();
            IsFastFoodEquipped.UnsubscribeEvents();

            FieldbusType.UnsubscribeEvents();
            FieldbusVersion.UnsubscribeEvents();
            FieldbusRevision.UnsubscribeEvents();

            IsInputsViaBusSupported.UnsubscribeEvents();

            IsEthernetEquipped.UnsubscribeEvents();

            IsUsbHostEquipped.UnsubscribeEvents();
            IsUsbDeviceEquipped.UnsubscribeEvents();

            IsSerialPortEquipped.UnsubscribeEvents();
            IsDebugPortEquipped.UnsubscribeEvents();
        }
    }
}
