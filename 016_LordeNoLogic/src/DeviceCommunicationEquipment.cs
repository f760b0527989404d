/*
 * Presents a device's communication-equipment data as a set of localized transmitter values held
 * by a container. The constructor stores the description's communication equipment and optional
 * bus-module version, then Initialize creates nine TransmitterValue items and registers each one
 * with the base container through AddItem. Seven of them are built from equipment properties read
 * once during Initialize. The fieldbus version and revision are given getter methods that read the
 * bus-module version, plus a setter that does nothing, and both share one irrelevance flag taken
 * from that version's IsRelevant.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceCommunicationEquipment : TransmitterItemContainerBase, ILogicCommunicationEquipment, IEditState
    {
        /// <summary>
        /// Source of the fieldbus module and the six port and feature flags; it is only read inside
        /// Initialize.
        /// </summary>
        private readonly ICommunicationEquipment m_CommunicationEquipment;
        /// <summary>
        /// Optional bus-module version: IsRelevant sets the irrelevance flag of the version and
        /// revision values, and Property is what their getters read.
        /// </summary>
        private readonly Optional<IBusModuleVersion> m_BusModuleVersion;

        private TransmitterValue<EFieldbusType> m_FieldbusModule;
        private TransmitterValue<String> m_FieldbusVersion;
        private TransmitterValue<String> m_FieldbusRevision;
        private TransmitterValue<Boolean> m_IsInputsViaBusSupported;
        private TransmitterValue<Boolean> m_IsEthernet;
        private TransmitterValue<Boolean> m_IsUsbHost;
        private TransmitterValue<Boolean> m_IsUsbDevice;
        private TransmitterValue<Boolean> m_IsSerialPort;
        private TransmitterValue<Boolean> m_IsDebugPort;

        #region Constructors

        public DeviceCommunicationEquipment(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IDeviceDescription deviceDescription)
            : base(container, nameLocalizationInfo, true)
        {
            m_CommunicationEquipment = deviceDescription.CommunicationEquipment;
            m_BusModuleVersion = deviceDescription.BusModuleVersion;

            // Must come after both fields are assigned, because Initialize reads them to build
            // every value.
            Initialize();
        }
        #endregion

        
        #region ILogicCommunicationEquipment Members

        public ITransmitterValue<EFieldbusType> FieldbusModule
        {
            get { return m_FieldbusModule; }
        }

        public ITransmitterValue<String> FieldbusVersion
        {
            get { return m_FieldbusVersion; }
        }

        public ITransmitterValue<String> FieldbusRevision
        {
            get { return m_FieldbusRevision; }
        }

        public ITransmitterValue<Boolean> IsInputsViaFieldbusSupported
        {
            get { return m_IsInputsViaBusSupported; }
        }

        public ITransmitterValue<Boolean> IsEthernetEquipped
        {
            get { return m_IsEthernet; }
        }

        public ITransmitterValue<Boolean> IsUsbHostEquipped
        {
            get { return m_IsUsbHost; }
        }

        public ITransmitterValue<Boolean> IsUsbDeviceEquipped
        {
            get { return m_IsUsbDevice; }
        }

        public ITransmitterValue<Boolean> IsSerialPortEquipped
        {
            get { return m_IsSerialPort; }
        }

        public ITransmitterValue<Boolean> IsDebugPortEquipped
        {
            get { return m_IsDebugPort; }
        }

        #endregion

        #region private Methods

        private void Initialize()
        {
            // Each value gets this object as its container, a localized name, and the property
            // value read at this moment.
            m_FieldbusModule = new TransmitterValue<EFieldbusType>(this, Localization.DeviceCommunicationFieldbusModule, m_CommunicationEquipment.FieldbusModule);
            m_IsInputsViaBusSupported = new TransmitterValue<Boolean>(this, Localization.DeviceDescriptionIsInputsViaBusSupported, m_CommunicationEquipment.IsInputsViaBusSupported);
            m_IsEthernet = new TransmitterValue<Boolean>(this, Localization.DeviceCommunicationIsEthernet, m_CommunicationEquipment.IsEthernetEquipped);
            m_IsUsbHost = new TransmitterValue<Boolean>(this, Localization.DeviceCommunicationIsUsbHost, m_CommunicationEquipment.IsUsbHostEquipped);
            m_IsUsbDevice = new TransmitterValue<Boolean>(this, Localization.DeviceCommunicationIsUsbDevice, m_CommunicationEquipment.IsUsbDeviceEquipped);
            // The serial-port value is taken from IsSerialOutputEquipped and the debug-port value
            // from IsSerialDebugEquipped.
            m_IsSerialPort = new TransmitterValue<Boolean>(this, Localization.DeviceCommunicationIsSerialPort, m_CommunicationEquipment.IsSerialOutputEquipped);
            m_IsDebugPort = new TransmitterValue<Boolean>(this, Localization.DeviceCommunicationIsDebugPort, m_CommunicationEquipment.IsSerialDebugEquipped);

            // Computed once and applied to both the version and the revision values, so the two
            // are always marked irrelevant together.
            Boolean isBusModuleVersionIrrelevant =  !m_BusModuleVersion.IsRelevant;
            // The version comes through the GetBusModuleVersion delegate instead of a fixed value,
            // and the setter lambda is empty, so writes through this value change nothing here.
            m_FieldbusVersion = new TransmitterValue<String>(this, Localization.DeviceCommunicationFieldbusVersion, GetBusModuleVersion, (s) => { }, null) { IsIrrelevant = isBusModuleVersionIrrelevant };
            m_FieldbusRevision = new TransmitterValue<String>(this, Localization.DeviceCommunicationFieldbusRevision, GetBusModuleRevision, (s) => { }, null) { IsIrrelevant = isBusModuleVersionIrrelevant };

            
            // Registers all nine values with the base container, with the fieldbus version and
            // revision added last.
            AddItem(m_FieldbusModule);
            AddItem(m_IsInputsViaBusSupported);
            AddItem(m_IsEthernet);
            AddItem(m_IsUsbHost);
            AddItem(m_IsUsbDevice);
            AddItem(m_IsSerialPort);
            AddItem(m_IsDebugPort);
            AddItem(m_FieldbusVersion);
            AddItem(m_FieldbusRevision);
        }

        private String GetBusModuleVersion()
        {
            // Formatting with "{0}" turns Version into its string form, and a null Version gives
            // an empty string instead of an exception.
            return string.Format("{0}", m_BusModuleVersion.Property.Version);
        }

        private String GetBusModuleRevision()
        {
            // Calls ToString on DeviceRevision directly instead of formatting it like the version
            // above.
            return m_BusModuleVersion.Property.DeviceRevision.ToString();
        }
        #endregion
    }
}
