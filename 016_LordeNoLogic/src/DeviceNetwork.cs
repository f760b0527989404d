/*
 * Exposes device network settings, serial interface settings and DSP signal snap flags as trees of
 * transmitter items bound to connection and logger data. Each container builds its child
 * TransmitterValue items in a private Initialize called from its constructor and registers them
 * with AddItem. The items read and write the underlying data through getter and setter lambdas or
 * the data members passed in. DeviceNetwork and DeviceSerialInterfacesCollection also override
 * AddRules to add rules linking their items to communication equipment flags, then call the base
 * AddRules. DeviceNetwork nests two Ip4Settings containers, one for the address and one for the
 * gateway, each holding four byte items.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
    using System.Collections.Generic;
    using System.Linq;
    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.Logic.Contracts;

    /// <summary>
    /// Network container whose IPv4 address, gateway, DHCP flag, port type, port and mask items
    /// write back into the given device connections. Its rules depend on the Ethernet flag of the
    /// communication equipment.
    /// </summary>
    public class DeviceNetwork : TransmitterItemContainerBase, ILogicNetwork
    {
        /// <summary>
        /// Source of the Ethernet flag that AddAllRules conditions the equipped state of every
        /// network item on.
        /// </summary>
        private readonly ILogicCommunicationEquipment m_CommunicationEquipment;
        /// <summary>
        /// Backing data read and written by the item lambdas; Initialize dereferences it, so it
        /// must be non-null at construction.
        /// </summary>
        private readonly IDeviceConnections m_DeviceConnections;

        private Ip4Settings m_Ip4Address;
        private Ip4Settings m_Ip4Gateway;
        private TransmitterValue<bool> m_IsIp4DhcpEnabled;
        private TransmitterValue<ENetworkPortType> m_Ip4PortType;
        private TransmitterValue<uint> m_Ip4Port;
        private TransmitterValue<uint> m_Ip4Mask;

        /// <summary>
        /// Both fields are assigned before Initialize runs, because the item lambdas and the
        /// Ip4Settings constructors read m_DeviceConnections.
        /// </summary>
        public DeviceNetwork(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILogicCommunicationEquipment communicationEquipment, IDeviceConnections deviceConnections)
            : base(container, nameLocalizationInfo, true)
        {
            m_CommunicationEquipment = communicationEquipment;
            m_DeviceConnections = deviceConnections;

            Initialize();
        }

        /// <summary>
        /// Reports a difference only when the base check finds one and at least one of the four
        /// scalar network items is equipped; an unequipped network never counts as changed.
        /// </summary>
        public override bool DiffersFromDefaultValue
        {
            get
            {
                return base.DiffersFromDefaultValue && IsNetworkEquipped;
            }
        }

        /// <summary>
        /// Gibt an, ob Netzwerk-Werte in der Datei eingetragen sind.
        /// </summary>
        public bool IsNetworkEquipped
        {
            // Only the mask, port, port type and DHCP items are checked; the address and gateway
            // byte items have no effect on the result.
            get
            {
                // Wenn die MaskIP4 not equipped ist, ist das neue Format im Überwachungsfile
                // enthalten und im Diag-Daten Manager Ip4Mask setzen auf <none> wenn Files alt und neu
                // gemischt oder nur alte Files exportiert werden..
                if (m_Ip4Mask.IsNotEquipped && m_Ip4Port.IsNotEquipped &&
                    m_Ip4PortType.IsNotEquipped &&
                    m_IsIp4DhcpEnabled.IsNotEquipped) return false;

                // ok es ist mindestens ein Parameter equipped, jetzt kann das Netzwerk im Auswertetool angezeigt werden
                return true;
            }
        }

        public IIp4Settings Ip4Address
        {
            get { return m_Ip4Address; }
        }

        public IIp4Settings Ip4Gateway
        {
            get { return m_Ip4Gateway; }
        }
        public ITransmitterValue<bool> IsIp4DhcpEnabled
        {
            get { return m_IsIp4DhcpEnabled; }
        }

        public ITransmitterValue<ENetworkPortType> Ip4PortType
        {
            get { return m_Ip4PortType; }
        }

        public ITransmitterValue<uint> Ip4Port
        {
            get { return m_Ip4Port; }
        }
        public ITransmitterValue<uint> Ip4Mask
        {
            get { return m_Ip4Mask; }
        }

        /// <summary>
        /// Adds this container's own rules first, then lets the base class add its rules.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// Creates the six child items and registers them in the order address, gateway, DHCP, port
        /// type, port, mask.
        /// </summary>
        private void Initialize()
        {
            m_Ip4Address = new Ip4Settings(this, Localization.NetworkIp4Address, m_DeviceConnections.IP4Address);
            // The true flag makes the gateway bytes use the gateway-specific localization keys.
            m_Ip4Gateway = new Ip4Settings(this, Localization.NetworkIp4Gateway, m_DeviceConnections.IP4Gateway, true);

            m_IsIp4DhcpEnabled = new TransmitterValue<bool>(this, Localization.NetworkIsDhcpEnabled, m_DeviceConnections.IsIP4DHCPEnabled);
            // The port type is computed by GetPortType from the stored port, and the empty setter
            // discards writes, so setting this item never reaches the connection data.
            m_Ip4PortType = new TransmitterValue<ENetworkPortType>(this, Localization.CommunicationPortType, GetPortType, e => { });
            // Reads go through GetPort; writes are cast to ushort before being stored in the
            // connection's port.
            m_Ip4Port = new TransmitterValue<uint>(this, Localization.CommunicationPort, GetPort, b => m_DeviceConnections.IP4Port.Value = (ushort)b, m_DeviceConnections.IP4Port.ToUint());
            // The mask is read straight from the connection and written back after a cast to byte.
            m_Ip4Mask = new TransmitterValue<uint>(this, Localization.NetworkIp4NetworkMask, () => m_DeviceConnections.IP4NetworkMask.Value, b => m_DeviceConnections.IP4NetworkMask.Value = (byte)b, m_DeviceConnections.IP4NetworkMask.ToUint());

            AddItem(m_Ip4Address);
            AddItem(m_Ip4Gateway);
            AddItem(m_IsIp4DhcpEnabled);
            AddItem(m_Ip4PortType);
            AddItem(m_Ip4Port);
            AddItem(m_Ip4Mask);
        }
        
        /// <summary>
        /// Derives the port type from the stored port number, for example 50001 gives Port50001 and
        /// 8080 gives SpecialPort.
        /// </summary>
        private ENetworkPortType GetPortType()
        {
            return m_DeviceConnections.IP4Port.Value == 50001 ? ENetworkPortType.Port50001 : ENetworkPortType.SpecialPort;
        }

        /// <summary>
        /// While the port type item reports Port50001 the result is the constant 50001 regardless
        /// of the stored port; otherwise it is the stored port, so 8080 gives 8080.
        /// </summary>
        private uint GetPort()
        {
            return m_Ip4PortType.Value == ENetworkPortType.Port50001 ? 50001u : m_DeviceConnections.IP4Port.Value;
        }

        /// <summary>
        /// Builds the rule set: Ethernet controls whether items are equipped, DHCP controls whether
        /// mask, address and gateway are relevant, and the fixed port type locks the port.
        /// </summary>
        private void AddAllRules()
        {
            // Every item of the network, including the eight address and gateway bytes, is
            // collected so that a single Ethernet condition switches them all.
            var items = (new ITransmitterValueBase[] { IsIp4DhcpEnabled, Ip4Port, Ip4PortType, Ip4Mask }
                         .Concat(GetIp4AdressItems())
                         .Concat(GetIp4GatewayItems()))
                        .ToArray();
            // The condition is the communication equipment's Ethernet flag being relevant and
            // true.
            Rule.IfRelevantAndTrue(m_CommunicationEquipment.IsEthernetEquipped)
                .SetEquipped(items);

            // Port, port type and the DHCP flag are left out, because they keep their meaning when
            // DHCP supplies the address.
            var relativeItems = (new[] { Ip4Mask }
                         .Concat(GetIp4AdressItems())
                         .Concat(GetIp4GatewayItems()))
                         .ToArray();
            // Mask, address and gateway bytes are tied to DHCP being relevant and off, that is, to
            // a manually set address.
            Rule.IfRelevantAndFalse(IsIp4DhcpEnabled)
                .SetRelevant(relativeItems);

            // Two separate rules share the Port50001 condition: one makes the port read-only, the
            // other forces it to 50001, keeping the port item consistent with GetPort.
            Rule.IfRelevantAndEquals(Ip4PortType, ENetworkPortType.Port50001)
                .SetReadOnly(Ip4Port);
            Rule.IfRelevantAndEquals(Ip4PortType, ENetworkPortType.Port50001)
                .SetValue(Ip4Port, 50001u);
        }

        /// <summary>
        /// Lazy iterator yielding the four gateway byte items, or nothing if the gateway has not
        /// been created yet; it runs when ToArray is called in AddAllRules.
        /// </summary>
        private IEnumerable<ITransmitterValueBase> GetIp4GatewayItems()
        {
            if (m_Ip4Gateway != null)
            {
                yield return m_Ip4Gateway.Byte0;
                yield return m_Ip4Gateway.Byte1;
                yield return m_Ip4Gateway.Byte2;
                yield return m_Ip4Gateway.Byte3;
            }
        }

        /// <summary>
        /// Same as GetIp4GatewayItems, but for the four bytes of the device address.
        /// </summary>
        private IEnumerable<ITransmitterValueBase> GetIp4AdressItems()
        {
            if (m_Ip4Address != null)
            {
                yield return m_Ip4Address.Byte0;
                yield return m_Ip4Address.Byte1;
                yield return m_Ip4Address.Byte2;
                yield return m_Ip4Address.Byte3;
            }
        }
    }

    /// <summary>
    /// Container of four uint items, each mapped to one byte of an IIP4 value, used for both the
    /// device address and the gateway.
    /// </summary>
    public class Ip4Settings : TransmitterItemContainerBase, IIp4Settings
    {
        private readonly IIP4 m_Ip4;
        private readonly bool m_IsGateWay;
        private TransmitterValue<uint> m_Byte0;
        private TransmitterValue<uint> m_Byte1;
        private TransmitterValue<uint> m_Byte2;
        private TransmitterValue<uint> m_Byte3;

        /// <summary>
        /// isGateWay only chooses which localization keys label the four byte items.
        /// </summary>
        public Ip4Settings(ITransmitterItemContainer container, LocalizationInfo localizationInfo, IIP4 ip4, bool isGateWay = false)
            : base(container, localizationInfo, true)
        {
            m_Ip4 = ip4;
            m_IsGateWay = isGateWay;
            Initialize();
        }

        public ITransmitterValue<uint> Byte0

        {
            get { return m_Byte0; }
        }

        public ITransmitterValue<uint> Byte1

        {
            get { return m_Byte1; }
        }

        public ITransmitterValue<uint> Byte2

        {
            get { return m_Byte2; }
        }

        public ITransmitterValue<uint> Byte3

        {
            get { return m_Byte3; }
        }

        /// <summary>
        /// Builds one item per byte, with getters widening the byte to uint and setters casting the
        /// uint back to byte.
        /// </summary>
        private void Initialize()
        {
            // The byte objects are captured once in locals, so each lambda closes over its own
            // fixed byte holder rather than rereading m_Ip4.
            var b0 = m_Ip4.Byte0;
            var b1 = m_Ip4.Byte1;
            var b2 = m_Ip4.Byte2;
            var b3 = m_Ip4.Byte3;
            m_Byte0 = new TransmitterValue<uint>(this, m_IsGateWay ? Localization.NetworkIp4GatewayByte0 : Localization.NetworkIp4Byte0, () => b0.Value, b => b0.Value = (byte)b, b0.ToUint());
            m_Byte1 = new TransmitterValue<uint>(this, m_IsGateWay ? Localization.NetworkIp4GatewayByte1 : Localization.NetworkIp4Byte1, () => b1.Value, b => b1.Value = (byte)b, b1.ToUint());
            m_Byte2 = new TransmitterValue<uint>(this, m_IsGateWay ? Localization.NetworkIp4GatewayByte2 : Localization.NetworkIp4Byte2, () => b2.Value, b => b2.Value = (byte)b, b2.ToUint());
            m_Byte3 = new TransmitterValue<uint>(this, m_IsGateWay ? Localization.NetworkIp4GatewayByte3 : Localization.NetworkIp4Byte3, () => b3.Value, b => b3.Value = (byte)b, b3.ToUint());
            AddItem(m_Byte0);
            AddItem(m_Byte1);
            AddItem(m_Byte2);
            AddItem(m_Byte3);
        }
    }

    /// <summary>
    /// Container for one serial port's baud rate, data bits, stop bits and parity, each bound
    /// directly to the matching member of the given serial interface.
    /// </summary>
    public class DeviceSerialInterface : TransmitterItemContainerBase, ILogicDeviceSerialInterface
    {
        private readonly ISerialInterface m_SerialInterface;
        private readonly LocalizationInfo m_NameLocalizationInfo;
        private TransmitterValue<EBaudrate> m_Baudrate;
        private TransmitterValue<EDataBits> m_DataBits;
        private TransmitterValue<EStopBits> m_StopBits;
        private TransmitterValue<EParity> m_Parity;

        public DeviceSerialInterface(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ISerialInterface serialInterface)
            : base(container, nameLocalizationInfo, true)
        {
            m_SerialInterface = serialInterface;
            m_NameLocalizationInfo = nameLocalizationInfo;
            Initialize();
        }

        /// <summary>
        /// Returns the localized text of the name info that was also passed to the base
        /// constructor.
        /// </summary>
        public string Name { get { return m_NameLocalizationInfo.LocalizedString; } }

        public ITransmitterValue<EBaudrate> Baudrate
        {
            get
            {
                return m_Baudrate;
            }
        }

        public ITransmitterValue<EDataBits> DataBits
        {
            get
            {
                return m_DataBits;
            }
        }

        public ITransmitterValue<EStopBits> StopBits
        {
            get
            {
                return m_StopBits;
            }
        }

        public ITransmitterValue<EParity> Parity
        {
            get
            {
                return m_Parity;
            }
        }

        /// <summary>
        /// Creates the four items from the serial interface's members and registers them in the
        /// order baud rate, data bits, stop bits, parity.
        /// </summary>
        private void Initialize()
        {
            m_Baudrate = new TransmitterValue<EBaudrate>(this, Localization.SerialInterfaceBaudrate, m_SerialInterface.Baudrate);
            m_DataBits = new TransmitterValue<EDataBits>(this, Localization.SerialInterfaceDataBits, m_SerialInterface.DataBits);
            m_StopBits = new TransmitterValue<EStopBits>(this, Localization.SerialInterfaceStopBits, m_SerialInterface.StopBits);
            m_Parity = new TransmitterValue<EParity>(this, Localization.SerialInterfaceParity, m_SerialInterface.Parity);

            AddItem(m_Baudrate);
            AddItem(m_DataBits);
            AddItem(m_StopBits);
            AddItem(m_Parity);
        }
    }

    /// <summary>
    /// Holds the fieldbus, RS232 and debug serial interfaces and marks each one not equipped when
    /// the matching communication hardware is absent.
    /// </summary>
    public class DeviceSerialInterfacesCollection : TransmitterItemContainerBase, ILogicDeviceSerialInterfaces
    {
        private readonly IList<ILogicDeviceSerialInterface> m_SerialInterfaces;
        private readonly ILogicCommunicationEquipment m_CommunicationEquipment;
        private readonly DeviceSerialInterface m_FieldbusInterface;
        private readonly DeviceSerialInterface m_Rs232Interface;
        private readonly DeviceSerialInterface m_DebugInterface;

        public DeviceSerialInterfacesCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILogicCommunicationEquipment communicationEquipment, IDeviceConnections deviceConnections)
            : base(container, nameLocalizationInfo, true)
        {
            m_CommunicationEquipment = communicationEquipment;

            // The list and the container receive the same three interfaces in the same order:
            // fieldbus, RS232, debug.
            m_SerialInterfaces = new List<ILogicDeviceSerialInterface>();
            m_FieldbusInterface = new DeviceSerialInterface(this, Localization.SerialInterfaceFieldbus, deviceConnections.FieldbusInterface);
            m_Rs232Interface = new DeviceSerialInterface(this, Localization.SerialInterfaceRs232, deviceConnections.Rs232Interface);
            m_DebugInterface = new DeviceSerialInterface(this, Localization.SerialInterfaceDebug, deviceConnections.DebugInterface);
            m_SerialInterfaces.Add(m_FieldbusInterface);
            m_SerialInterfaces.Add(m_Rs232Interface);
            m_SerialInterfaces.Add(m_DebugInterface);

            AddItem(m_FieldbusInterface);
            AddItem(m_Rs232Interface);
            AddItem(m_DebugInterface);
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by callers alter this collection.
        /// </summary>
        public IList<ILogicDeviceSerialInterface> DeviceSerialInterfaces
        {
            get
            {
                return m_SerialInterfaces;
            }
        }

        /// <summary>
        /// Any() stays true while the three interfaces added in the constructor remain in the list,
        /// so in that case the result matches the base check.
        /// </summary>
        public override bool DiffersFromDefaultValue
        {
            get
            {
                return base.DiffersFromDefaultValue && DeviceSerialInterfaces.Any();
            }
        }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// Each rule marks all four settings of one interface not equipped when its hardware
        /// condition is relevant and met.
        /// </summary>
        private void AddAllRules()
        {
            // The fieldbus settings depend on the fieldbus module type equalling NotAvailable,
            // while RS232 and debug depend on boolean port flags.
            Rule.IfRelevantAndEquals(m_CommunicationEquipment.FieldbusModule, EFieldbusType.NotAvailable)
                .SetNotEquipped(m_FieldbusInterface.Baudrate, m_FieldbusInterface.DataBits, m_FieldbusInterface.StopBits, m_FieldbusInterface.Parity);
            Rule.IfRelevantAndFalse(m_CommunicationEquipment.IsSerialPortEquipped)
                .SetNotEquipped(m_Rs232Interface.Baudrate, m_Rs232Interface.DataBits, m_Rs232Interface.StopBits, m_Rs232Interface.Parity);
            Rule.IfRelevantAndFalse(m_CommunicationEquipment.IsDebugPortEquipped)
                .SetNotEquipped(m_DebugInterface.Baudrate, m_DebugInterface.DataBits, m_DebugInterface.StopBits, m_DebugInterface.Parity);
        }
    }

    /// <summary>
    /// Container for four boolean DSP snap options: snaps enabled, memory used as ring buffer,
    /// automatic snap on signal error, and snap when R1 goes active. Each is bound to the matching
    /// logger setup member, and no rules are added here.
    /// </summary>
    public class DspSignalSnap : TransmitterItemContainerBase, IDspSignalSnap
    {
        private readonly ILoggerSetup m_LoggerSetup;
        private TransmitterValue<bool> m_IsEnabled;
        private TransmitterValue<bool> m_IsMemoryAsRingbuffer;
        private TransmitterValue<bool> m_IsAutoSnapOnError;
        private TransmitterValue<bool> m_IsSnapR1GoesActive;

        public DspSignalSnap(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, ILoggerSetup loggerSetup)
            : base(container, nameLocalizationInfo, true)
        {
            m_LoggerSetup = loggerSetup;
            Initialize();
        }

        public ITransmitterValue<bool> IsSnapsEnabled
        {
            get { return m_IsEnabled; }
        }
        public ITransmitterValue<bool> IsMemoryAsRingbufferEnabled
        {
            get { return m_IsMemoryAsRingbuffer; }
        }
        public ITransmitterValue<bool> IsAutoSnapOnSignalErrorEnabled
        {
            get { return m_IsAutoSnapOnError; }
        }
        public ITransmitterValue<bool> IsSnapOnR1GoesActiveEnabled
        {
            get { return m_IsSnapR1GoesActive; }
        }

        /// <summary>
        /// Creates and registers the four flag items in the order enabled, ring buffer, snap on
        /// error, snap on R1.
        /// </summary>
        private void Initialize()
        {
            m_IsEnabled = new TransmitterValue<bool>(this, Localization.LoggerDspSnapsEnabled, m_LoggerSetup.DspSnapsIsEnabled);
            m_IsMemoryAsRingbuffer = new TransmitterValue<bool>(this, Localization.LoggerDspSnapsMemoryAsRingbuffer, m_LoggerSetup.DspSnapsIsMemoryAsRingBuffer);
            m_IsAutoSnapOnError = new TransmitterValue<bool>(this, Localization.LoggerDspSnapsAutoSnapOnError, m_LoggerSetup.DspSnapsIsSnapOnError);
            m_IsSnapR1GoesActive = new TransmitterValue<bool>(this, Localization.LoggerDspSnapsSnapOnR1, m_LoggerSetup.DspSnapsIsSnapOnR1Active);

            AddItem(m_IsEnabled);
            AddItem(m_IsMemoryAsRingbuffer);
            AddItem(m_IsAutoSnapOnError);
            AddItem(m_IsSnapR1GoesActive);
        }
    }
}
