/*
 * Groups a device's connection settings into one container with three children: serial interfaces,
 * fieldbus and network. The constructor builds each child from the device description's
 * communication equipment and the connection data source, gives it this object as its container,
 * and registers it with AddItem. The read-only properties then return those same instances through
 * their logic interfaces.
 */
namespace LordeNo.Logic
{
    using LordeNo.Configuration.Manager;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Logic.Contracts;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Common;
    using LordeNo.Localization;
    using LordeNo.Localization.UI;
    using UI = LordeNo.Localization.UI.UI;
    using LordeNo.Localization.Setup;
    using Setup = LordeNo.Localization.Setup.Setup;
    using LordeNo.MediaLibraries;

    public class DeviceConnections : TransmitterItemContainerBase, ILogicDeviceConnections
    {
        public DeviceConnections(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILogicDeviceDescription deviceDescription, IDeviceConnections deviceConnections)
            : base(container, nameLocalizationInfo, true)
        {
            // The lambdas defer reading the localized header text until LocalizationInfo invokes
            // them, instead of fixing the string at construction.
            LocalizationInfo SerialInterfacesLocalizationInfo = new LocalizationInfo(() => UI.SetupViewDeviceSettingsSerialInterfacesHeader);
            LocalizationInfo FieldbusSettingsLocalizationInfo = new LocalizationInfo(() => Setup.ConnectionInterfaceFieldbus);
            LocalizationInfo NetworkSettingsLocalizationInfo = new LocalizationInfo(() => UI.SetupViewDeviceSettingsNetworkHeader);
            m_SerialInterfaces = new DeviceSerialInterfacesCollection(this, SerialInterfacesLocalizationInfo, deviceDescription.CommunicationEquipment, deviceConnections);
            // DeviceFieldbus takes the connection source before the communication equipment, the
            // reverse of its two siblings, so check the argument order when editing these calls.
            m_FieldbusSettings = new DeviceFieldbus(this, FieldbusSettingsLocalizationInfo, deviceConnections, deviceDescription.CommunicationEquipment);
            m_NetworkSettings = new DeviceNetwork(this, NetworkSettingsLocalizationInfo, deviceDescription.CommunicationEquipment, deviceConnections);
            // Children are registered only after all three exist, in serial, fieldbus, network
            // order.
            AddItem(m_SerialInterfaces);
            AddItem(m_FieldbusSettings);
            AddItem(m_NetworkSettings);
        }

        private readonly DeviceSerialInterfacesCollection m_SerialInterfaces;

        private readonly DeviceFieldbus m_FieldbusSettings;

        private readonly DeviceNetwork m_NetworkSettings;

        public ILogicDeviceSerialInterfaces DeviceSerialInterfaces => m_SerialInterfaces;

        public ILogicFieldbusSettings FieldbusSettings => m_FieldbusSettings;

        public ILogicNetwork NetworkSettings => m_NetworkSettings;
    }
}
