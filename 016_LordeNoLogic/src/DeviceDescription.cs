/*
 * Builds a read-only tree of transmitter items from a device description. It holds six child
 * containers (process inputs, process outputs, fluids, materials, misc equipment and communication
 * equipment) and twenty-two scalar values. The constructor creates each child with this object as
 * its container, then creates each value either from a description property read once or from a
 * getter delegate with an empty setter. It registers every item through AddItem and finally calls
 * SetIsReadOnly(true). The delegate-backed values (channel counts, firmware version, build date
 * and transducer type) work from the stored description through private helpers or inline lambdas.
 * The two diameters and the maximum gain also receive the unit selector.
 */
using System;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceDescription : TransmitterItemContainerBase, ILogicDeviceDescription, IEditState
    {
        /// <summary>
        /// Kept after construction because the getter delegates for the channel counts, firmware
        /// version and build date read it whenever they are called.
        /// </summary>
        private readonly IDeviceDescription m_DeviceDescription;
        /// <summary>
        /// Stored unit selector; the constructor also passes the same object to the diameter values
        /// through its parameter.
        /// </summary>
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly ILogicDeviceProcessInputs m_ProcessInputs;
        private readonly ILogicDeviceProcessOutputs m_ProcessOutputs;
        private readonly ILogicDeviceFluids m_DeviceFluids;
        private readonly ILogicDeviceMaterials m_DeviceMaterials;
        private readonly ILogicMiscEquipment m_MiscEquipment;
        private readonly ILogicCommunicationEquipment m_CommunicationEquipment;

        private readonly TransmitterValue<String> m_SerialNumber;
        private readonly TransmitterValue<String> m_FirmwareVersion;
        private readonly TransmitterValue<String> m_BuildDate;
        private readonly TransmitterValue<String> m_ProductionDate;
        private readonly TransmitterValue<String> m_ConfigurationDate;
        private readonly TransmitterValue<String> m_TransducerType;
        private readonly TransmitterValue<UInt32> m_PhysicalChannelsCount;
        private readonly TransmitterValue<UInt32> m_CalculationChannelsCount;
        private readonly TransmitterValue<Boolean> m_IsUserUpdateProtectionActive;
        private readonly TransmitterValue<Boolean> m_IsGasEqipped;
        private readonly TransmitterValue<Boolean> m_IsDelayedMeasureEqipped;
        private readonly TransmitterValue<Boolean> m_IsLowCostFluxus;
        private readonly TransmitterValue<Boolean> m_IsPortableDevice;

        private readonly TransmitterValue<EPioxMode> m_PioxModule;
        private readonly TransmitterValue<EHpiMode> m_HpiModule;
        private readonly TransmitterValue<EFrontEndMode> m_FrontendModule;
        private readonly TransmitterValue<EDeviceType> m_DeviceType;
        private readonly TransmitterValue<EPowerSupplyType> m_PowerSupply;
        private readonly TransmitterValue m_MinimumDiameter;
        private readonly TransmitterValue m_MaximumDiameter;
        private readonly TransmitterValue m_OverAllMaxGain;
        /// <summary>
        /// The only value field not marked readonly, though it is assigned only in the constructor.
        /// </summary>
        private TransmitterValue<Boolean> m_IsCrtActive;

        #region Constructors

        public DeviceDescription(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IDeviceDescription deviceDescription, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_DeviceDescription = deviceDescription;
            m_UnitSelector = unitSelector;

            // Each LocalizationInfo gets a lambda that returns the localized string, not a string
            // fixed at this point.
            var processInputsLoc = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InOutPinsInputs);
            var processOutputsLoc = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InOutPinsOutputs);
            var deviceFluidsLoc = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewMedia);
            var deviceMaterialsLoc = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewMaterials);
            // Every child collection is given this object as its container and the matching part
            // of the description.
            m_ProcessInputs = new DeviceProcessInputsCollection(this, processInputsLoc, m_DeviceDescription.ProcessInputs);
            m_ProcessOutputs = new DeviceProcessOutputsCollection(this, processOutputsLoc, m_DeviceDescription.ProcessOutputs);
            m_DeviceFluids = new DeviceFluidsCollection(this, deviceFluidsLoc, m_DeviceDescription.Fluids);
            m_DeviceMaterials = new DeviceMaterialsCollection(this, deviceMaterialsLoc, m_DeviceDescription.Materials);    
        
            var deviceMiscEquipmentLoc = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewDeviceMiscEquipment);
            m_MiscEquipment = new DeviceMiscEquipment(this, deviceMiscEquipmentLoc, m_DeviceDescription.MiscEquipment);

            var deviceCommunicationEquipmentLoc = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewDeviceFieldbusAndCommunication);
            // Receives the whole description instead of one part, because
            // DeviceCommunicationEquipment reads both CommunicationEquipment and BusModuleVersion
            // from it.
            m_CommunicationEquipment = new DeviceCommunicationEquipment(this, deviceCommunicationEquipmentLoc, m_DeviceDescription);


            // The channel counts use getter delegates, so each read recounts Channels; the setter
            // lambdas ignore what is written.
            m_PhysicalChannelsCount = new TransmitterValue<UInt32>(this, Localization.DeviceDescriptionPhysicalChannelsCount, GetPhysicalChannelsCount, (ch) => { }, null);
            m_CalculationChannelsCount = new TransmitterValue<UInt32>(this, Localization.DeviceDescriptionCalculationChannelsCount, GetCalculationChannelsCount, (ch) => { }, null);
            // Values built this way get the property value read at this moment and do not follow
            // later changes to the description through this object.
            m_SerialNumber = new TransmitterValue<String>(this, Localization.DeviceDescriptionSerialNumber, m_DeviceDescription.SerialNumber);
            m_FirmwareVersion = new TransmitterValue<String>(this, Localization.DeviceDescriptionFirmwareVersion, GetFirmwareVersion, (s) => { }, null);
            // The build date uses an inline lambda, so FirmwareVersion is looked up again on every
            // read.
            m_BuildDate = new TransmitterValue<String>(this, Localization.DeviceDescriptionBuildDate, () => m_DeviceDescription.FirmwareVersion.BuildDate, (s) => { }, null);
            m_ProductionDate = new TransmitterValue<String>(this, Localization.DeviceDescriptionProductionDate, m_DeviceDescription.ProductionDate);
            m_ConfigurationDate = new TransmitterValue<String>(this, Localization.DeviceDescriptionConfigurationDate, m_DeviceDescription.ConfigDate);
            m_TransducerType = new TransmitterValue<String>(this, Localization.DeviceDescriptionTransducerType, GetTransducerType, (s) => { }, null);
            m_DeviceType = new TransmitterValue<EDeviceType>(this, Localization.DeviceDescriptionDeviceType, m_DeviceDescription.DeviceType);
            m_PowerSupply = new TransmitterValue<EPowerSupplyType>(this, Localization.DeviceDescriptionPowerSupply, m_DeviceDescription.PowerSupplyType);
            // Reads the flag through the nested UpdateProtection object, which must therefore be
            // non-null when this constructor runs.
            m_IsUserUpdateProtectionActive = new TransmitterValue<Boolean>(this, Localization.DeviceDescriptionIsUserUpdateProtectionActive, m_DeviceDescription.UpdateProtection.IsUserUpdateProtectionActive);
            m_IsDelayedMeasureEqipped = new TransmitterValue<Boolean>(this, Localization.MeasureIsDelayedMeasureEnabled, m_DeviceDescription.IsDelayedMeasureEquipped);
            m_IsGasEqipped = new TransmitterValue<Boolean>(this, Localization.DeviceDescriptionIsGasEquipped, m_DeviceDescription.IsGasEquipped);
            m_IsLowCostFluxus = new TransmitterValue<Boolean>(this, Localization.DeviceDescriptionIsLowCostFluxus, m_DeviceDescription.IsLowCostFluxus);
            m_IsPortableDevice = new TransmitterValue<Boolean>(this, Localization.DeviceDescriptionIsPortableDevice, m_DeviceDescription.IsPortableDevice);
            m_PioxModule = new TransmitterValue<EPioxMode>(this, Localization.DeviceDescriptionPioxModule, m_DeviceDescription.PioxModule);
            m_HpiModule = new TransmitterValue<EHpiMode>(this, Localization.DeviceDescriptionHpiModule, m_DeviceDescription.HpiModule);
            m_FrontendModule = new TransmitterValue<EFrontEndMode>(this, Localization.DeviceDescriptionFrontEndModule, m_DeviceDescription.FrontEndModule);
            // The non-generic TransmitterValue takes the unit selector along with the raw diameter
            // from the description.
            m_MinimumDiameter = new TransmitterValue(this, Localization.DeviceDescriptionMinimumDiameter, unitSelector, m_DeviceDescription.MinimumInnerDiameter);
            m_MaximumDiameter = new TransmitterValue(this, Localization.DeviceDescriptionMaximumDiameter, unitSelector, m_DeviceDescription.MaximumInnerDiameter);
            // m_UnitSelector and the unitSelector parameter are the same object, since it was
            // assigned above.
            m_OverAllMaxGain = new TransmitterValue(this, Localization.DeviceDescriptionOverAllMaxGain, m_UnitSelector, m_DeviceDescription.OverAllMaxGainDB);

            m_IsCrtActive = new TransmitterValue<Boolean>(this, Localization.DeviceDescriptionIsCrtActive, m_DeviceDescription.IsCrtActive);

            // Registers 28 items in total: first the six child containers, then the twenty-two
            // values.
            AddItem(m_ProcessInputs);
            AddItem(m_ProcessOutputs);
            AddItem(m_DeviceFluids);
            AddItem(m_DeviceMaterials);
            AddItem(m_MiscEquipment);
            AddItem(m_CommunicationEquipment);
            AddItem(m_PhysicalChannelsCount);
            AddItem(m_CalculationChannelsCount);
            AddItem(m_SerialNumber);
            AddItem(m_FirmwareVersion);
            AddItem(m_BuildDate);
            AddItem(m_ProductionDate);
            AddItem(m_ConfigurationDate);
            AddItem(m_DeviceType);
            AddItem(m_PowerSupply);
            AddItem(m_IsUserUpdateProtectionActive);
            AddItem(m_IsDelayedMeasureEqipped);
            AddItem(m_IsGasEqipped);
            AddItem(m_IsLowCostFluxus);
            AddItem(m_IsPortableDevice);
            AddItem(m_PioxModule);
            AddItem(m_HpiModule);
            AddItem(m_FrontendModule);
            AddItem(m_TransducerType);
            AddItem(m_MinimumDiameter);
            AddItem(m_MaximumDiameter);
            AddItem(m_OverAllMaxGain);
            AddItem(m_IsCrtActive);

            // Marks the description read-only as the final step, after every item has been added.
            SetIsReadOnly(true);
        }

       

        #endregion

        #region ILogicDeviceDescription Members

        public ILogicDeviceProcessInputs ProcessInputs
        {
            get { return m_ProcessInputs; }
        }

        public ILogicDeviceProcessOutputs ProcessOutputs
        {
            get { return m_ProcessOutputs; }
        }

        public ILogicDeviceMaterials Materials
        {
            get { return m_DeviceMaterials; }
        }

        public ILogicDeviceFluids Fluids
        {
            get { return m_DeviceFluids; }
        }

        public ILogicMiscEquipment MiscEquipment
        {
            get { return m_MiscEquipment; }
        }

        public ILogicCommunicationEquipment CommunicationEquipment
        {
            get { return m_CommunicationEquipment; }
        }

        public ITransmitterValue<String> SerialNumber
        {
            get { return m_SerialNumber; }
        }

        public ITransmitterValue<String> BuildDate
        {
            get { return m_BuildDate; }
        }

        public ITransmitterValue<String> FirmwareVersion
        {
            get { return m_FirmwareVersion; }
        }

        public ITransmitterValue<String> ProductionDate
        {
            get { return m_ProductionDate; }
        }

        public ITransmitterValue<String> ConfigurationDate
        {
            get { return m_ConfigurationDate; }
        }

        public ITransmitterValue<String> TransducerType
        {
            get { return m_TransducerType; }
        }

        public ITransmitterValue<UInt32> PhysicalChannelsCount
        {
            get { return m_PhysicalChannelsCount; }
        }

        public ITransmitterValue<UInt32> CalculationsChannelsCount
        {
            get { return m_CalculationChannelsCount; }
        }

        public ITransmitterValue<Boolean> IsUserUpdateProtectionActive
        {
            get { return m_IsUserUpdateProtectionActive; }
        }

        public ITransmitterValue<Boolean> IsGasEquipped
        {
            get { return m_IsGasEqipped; }
        }

        public ITransmitterValue<Boolean> IsDelayedMeasureEquipped
        {
            get { return m_IsDelayedMeasureEqipped; }
        }

        public ITransmitterValue<Boolean> IsLowCostFluxus
        {
            get { return m_IsLowCostFluxus; }
        }

        public ITransmitterValue<Boolean> IsPortableDevice
        {
            get { return m_IsPortableDevice; }
        }

        public ITransmitterValue<EPioxMode> PioxModule
        {
            get { return m_PioxModule; }
        }

        public ITransmitterValue<EHpiMode> HpiModule
        {
            get { return m_HpiModule; }
        }

        public ITransmitterValue<EFrontEndMode> FrontEndModule
        {
            get { return m_FrontendModule; }
        }

        public ITransmitterValue<EDeviceType> DeviceType
        {
            get { return m_DeviceType; }
        }

        public ITransmitterValue<EPowerSupplyType> PowerSupply
        {
            get { return m_PowerSupply; }
        }

        public ITransmitterValue MinimumDiameter
        {
            get { return m_MinimumDiameter; }
        }

        public ITransmitterValue MaximumDiameter
        {
            get { return m_MaximumDiameter; }
        }

        public ITransmitterValue OverAllMaxGainDb
        {
            get { return m_OverAllMaxGain; }
        }

        public ITransmitterValue<Boolean> IsCrtActive
        {
            get { return m_IsCrtActive; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns String.Empty for every device, so the transducer-type value is always blank.
        /// </summary>
        private String GetTransducerType()
        {
            return String.Empty;
        }

        /// <summary>
        /// Counts the channels whose IsCalculationChannel is false. With three physical channels
        /// and one calculation channel this gives 3, and an empty Channels gives 0.
        /// </summary>
        private UInt32 GetPhysicalChannelsCount()
        {
            UInt32 channelsCount = 0;
            foreach (IDeviceChannel channel in m_DeviceDescription.Channels.Where(channel => !channel.IsCalculationChannel))
            {
                channelsCount++;
            }

            return channelsCount;
        }

        /// <summary>
        /// The complement of GetPhysicalChannelsCount: for the same Channels the two counts add up
        /// to the total channel count, which is 1 in the example above.
        /// </summary>
        private UInt32 GetCalculationChannelsCount()
        {
            UInt32 channelsCount = 0;
            foreach (IDeviceChannel channel in m_DeviceDescription.Channels.Where(channel => channel.IsCalculationChannel))
            {
                channelsCount++;
            }

            return channelsCount;
        }

        private String GetFirmwareVersion()
        {
            // Pads SubVersion to at least two digits: MainVersion 1 with SubVersion 5 gives
            // "1.05", and SubVersion 12 gives "1.12".
            String version = String.Format("{0}.{1:D2}", m_DeviceDescription.FirmwareVersion.MainVersion, m_DeviceDescription.FirmwareVersion.SubVersion);
            // A zero Release is left out, giving "1.05", while Release 3 gives "1.05.3".
            if (m_DeviceDescription.FirmwareVersion.Release != 0)
                version += String.Format(".{0}", m_DeviceDescription.FirmwareVersion.Release);

            return version;
        }
        #endregion
    }
}
