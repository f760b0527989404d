/*
 * Exposes a stored GlobalSetupsConnections block as IDeviceConnections. The constructor first
 * makes sure the nested serial and IP blocks exist inside that stored object, then wraps them in
 * serial-interface and IP4 objects. It then builds one property object per scalar setting, each
 * with a setter that writes into the block through SetValue or SetBitValue and a getter that reads
 * it back. Fieldbus mode values are translated according to the installed fieldbus module type.
 * Four boolean flags share the single InfoOptBits field, one bit each.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class Connections : ModelBase, IDeviceConnections
    {
        /// <summary>
        /// Every property lambda reads and writes this block, so edits made through this class land
        /// in the object passed to the constructor.
        /// </summary>
        private readonly GlobalSetupsConnections m_Connections;

        /// <summary>
        /// Each serial wrapper sits over its own stored block: COM0, COM1 or Debug.
        /// </summary>
        private readonly ISerialInterface m_Fieldbus;
        private readonly ISerialInterface m_Rs232;
        private readonly ISerialInterface m_Debug;
        private readonly IIP4 m_IP4Address;
        private readonly IIP4 m_IP4Gateway;

        public Connections(GlobalSetupsConnections connections, DeviceDescription device, DataChangedHandler dataChangedHandler) : base(dataChangedHandler)
        {
            m_Connections = connections;

            // EnsureStored replaces a null COM0 on the stored object before wrapping, so the
            // wrapper edits the persisted block rather than a detached one. The port type is
            // derived from the installed fieldbus module.
            m_Fieldbus = new Connection(
                EnsureStored(ref connections.COM0), dataChangedHandler, Connection.GetFieldbusPortType(device.CommunicationEquipment.FieldbusModule.Value)
            );

            m_Rs232 = new Connection(
                EnsureStored(ref connections.COM1), dataChangedHandler, Connection.SerialPortType.Output
            );

            m_Debug = new Connection(
                EnsureStored(ref connections.Debug), dataChangedHandler, Connection.SerialPortType.Debug
            );

            // A null IP block is replaced by a new Generated.IP4 assigned back onto connections,
            // so the IP4 wrapper built next edits the stored object.
            if (connections.IP4Adress == null)
            {
                connections.IP4Adress = new Generated.IP4();
            }
            m_IP4Address = new IP4(connections.IP4Adress, dataChangedHandler);

            if (connections.IP4Gateway == null)
            {
                connections.IP4Gateway = new Generated.IP4();
            }
            m_IP4Gateway = new IP4(connections.IP4Gateway, dataChangedHandler);

            // The module type is read once here and captured by the lambdas below, so mode mapping
            // and the allowed list stay tied to the module present at construction.
            var busModule = device.CommunicationEquipment.FieldbusModule.Value;
            // The allowed list is materialized once with ToArray, and StandardMode is supplied as
            // the default.
            FieldbusMode = new FluxusPropertySupportedValues<EBusMode>("FieldbusMode",
                v =>
                {
                    // The setter translates the enum into the stored number and then sets the
                    // Specified flag, so the value counts as present. Under the common
                    // xxxSpecified serialization pattern, a false flag would leave the field out.
                    var xmlMode = MapToXmlBusMode(v, busModule);
                    SetValue(ref m_Connections.FieldbusMode_ENUM, xmlMode);
                    m_Connections.FieldbusMode_ENUMSpecified = true;
                },
                () => MapToEBusMode(m_Connections.FieldbusMode_ENUM, busModule),
                GetAllowedValues(busModule).ToArray(),
                new CustomDefaultContainer<EBusMode>(EBusMode.StandardMode)
            );

            // The address is bounded only by the full byte range, and its default comes from the
            // fieldbus device address default.
            DeviceAddress = new BoundedFluxusProperty<byte>("DeviceAddress",
                v => SetValue(ref m_Connections.DeviceAddress, v),
                () => m_Connections.DeviceAddress,
                ArmFluxusDefaults.MinMax.User.Byte,
                ArmFluxusDefaults.Values.FieldBusDeviceAdr.AsByte
            );

            // BusPort accepts the full ushort range and defaults to zero.
            BusPort = new BoundedFluxusProperty<ushort>("BusPort",
                v => SetValue(ref m_Connections.BusPort, v),
                () => m_Connections.BusPort,
                ArmFluxusDefaults.MinMax.User.UnsignedShort,
                ArmFluxusDefaults.Values.User.UnsignedShortZero
            );

            IsWriteProtectionEnabled = new FluxusProperty<bool>("IsWriteProtectionEnabled",
                v => SetValue(ref m_Connections.isHARTWriteProtection, v),
                () => m_Connections.isHARTWriteProtection,
                ArmFluxusDefaults.Values.User.BoolFalse
            );

            IsSimulationModeEnabled = new FluxusProperty<bool>("IsSimulationModeEnabled",
                v => SetValue(ref m_Connections.isFFsimulationMode, v),
                () => m_Connections.isFFsimulationMode,
                ArmFluxusDefaults.Values.User.BoolFalse
            );

            // Bits 0 to 3 of InfoOptBits hold, in order, IP4 enabled, IP6 enabled, DHCP and inputs
            // via bus. Each setter changes only its own bit, so all four flags coexist in one
            // field.
            IsIP4AdressEnabled = new FluxusProperty<bool>("IsIP4AdressEnabled",
                v => SetBitValue(ref m_Connections.InfoOptBits, 0, v),
                () => IsBitOn(m_Connections.InfoOptBits, 0),
                ArmFluxusDefaults.Values.User.BoolFalse
            );

            IsIP6AdressEnabled = new FluxusProperty<bool>("IsIP6AdressEnabled",
                v => SetBitValue(ref m_Connections.InfoOptBits, 1, v),
                () => IsBitOn(m_Connections.InfoOptBits, 1),
                ArmFluxusDefaults.Values.User.BoolFalse
            );

            // The setter writes both bit 2 and IP_UseDHCP and marks the latter as specified, but
            // the getter reads back only from bit 2.
            IsIP4DHCPEnabled = new FluxusProperty<bool>("IsIP4DHCPEnabled",
                v =>
                {
                    SetBitValue(ref m_Connections.InfoOptBits, 2, v);
                    SetValue(ref m_Connections.IP_UseDHCP, v);
                    m_Connections.IP_UseDHCPSpecified = true;
                },
                () => IsBitOn(m_Connections.InfoOptBits, 2),
                ArmFluxusDefaults.Values.User.BoolFalse
            );

            IsInputsViaBusEnabled = new FluxusProperty<bool>("IsInputsViaBusEnabled",
                v => SetBitValue(ref m_Connections.InfoOptBits, 3, v),
                () => IsBitOn(m_Connections.InfoOptBits, 3),
                ArmFluxusDefaults.Values.User.BoolFalse
            );

            // The mask is a single byte bounded by the full byte range, with its default taken
            // from the TCP IP4 mask default.
            IP4NetworkMask = new BoundedFluxusProperty<byte>("IP4NetworkMask",
                v => SetValue(ref m_Connections.IP4NetworkMask, v),
                () => m_Connections.IP4NetworkMask,
                ArmFluxusDefaults.MinMax.User.Byte,
                ArmFluxusDefaults.Values.TcpIP4Mask.AsByte
            );

            IP4Port = new BoundedFluxusProperty<ushort>("IP4Port",
                v => SetValue(ref m_Connections.IP4Port, v),
                () => m_Connections.IP4Port,
                ArmFluxusDefaults.MinMax.User.UnsignedShort,
                ArmFluxusDefaults.Values.TcpDefaultPort.AsUShort
            );

            // The BACnet settings use their own min/max ranges rather than the generic type ranges
            // used for addresses and ports.
            BacNetDeviceInstance = new BoundedFluxusProperty<uint>("BacNetDeviceInstance",
                v => SetValue(ref m_Connections.BacNetDeviceInstace, v),
                () => m_Connections.BacNetDeviceInstace,
                ArmFluxusDefaults.MinMax.CommBacNetDeviceInstance.AsUInt,
                ArmFluxusDefaults.Values.BacNetDeviceInstance.AsUInt
            );

            BacNetMaxMaster = new BoundedFluxusProperty<byte>("BacNetMaxMaster",
                v => SetValue(ref m_Connections.BacNetMaxMaster, v),
                () => m_Connections.BacNetMaxMaster,
                ArmFluxusDefaults.MinMax.CommBacNetMaxMaster.AsByte,
                ArmFluxusDefaults.Values.BacNetMaxMaster.AsByte
            );

            BacNetMaxInfoFrames = new BoundedFluxusProperty<byte>("BacNetMaxInfoFrames",
                v => SetValue(ref m_Connections.BacNetMaxInfoFrames, v),
                () => m_Connections.BacNetMaxInfoFrames,
                ArmFluxusDefaults.MinMax.CommBacNetMaxInfoFrames.AsByte,
                ArmFluxusDefaults.Values.BacNetMaxInfoFrames.AsByte
            );
        }

        /// <summary>
        /// ExpandableObjectConverter lets a property grid expand the returned object into its own
        /// members instead of showing it as a single value.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISerialInterface FieldbusInterface
        {
            get { return m_Fieldbus; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISerialInterface Rs232Interface
        {
            get { return m_Rs232; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISerialInterface DebugInterface
        {
            get { return m_Debug; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IIP4 IP4Address
        {
            get { return m_IP4Address; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IIP4 IP4Gateway
        {
            get { return m_IP4Gateway; }
        }

        /// <summary>
        /// The same converter is applied to each property object so that its value and metadata can
        /// be expanded in a grid.
        /// </summary>
        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IFluxusPropertyWithSupportedValues<EBusMode> FieldbusMode { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IBoundedFluxusProperty<byte> DeviceAddress { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IBoundedFluxusProperty<ushort> BusPort { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IFluxusProperty<bool> IsWriteProtectionEnabled { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IFluxusProperty<bool> IsSimulationModeEnabled { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IBoundedFluxusProperty<uint> BacNetDeviceInstance { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IBoundedFluxusProperty<byte> BacNetMaxMaster { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IBoundedFluxusProperty<byte> BacNetMaxInfoFrames { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IFluxusProperty<bool> IsIP4AdressEnabled { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IFluxusProperty<bool> IsIP6AdressEnabled { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IFluxusProperty<bool> IsIP4DHCPEnabled { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IFluxusProperty<bool> IsInputsViaBusEnabled { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IBoundedFluxusProperty<byte> IP4NetworkMask { get; private set; }

        [TypeConverter(typeof (ExpandableObjectConverter))]
        public IBoundedFluxusProperty<ushort> IP4Port { get; private set; }

        /// <summary>
        /// Creates a missing stored settings block in place so wrappers write into the stored object.
        /// </summary>
        private static T EnsureStored<T>(ref T value) where T : class, new()
        {
            if (value == null)
            {
                // Because value is passed by ref, this assignment stores the new instance in the
                // caller's field, for example connections.COM0, not just in a local copy.
                value = new T();
            }
            return value;
        }

        /// <summary>
        /// For a HART module, HART_Multidrop is stored as 1. Every other combination stores the
        /// enum's numeric value. For example, a HART module with HART_Multidrop gives 1, while a PA
        /// module with StandardMode gives (uint)StandardMode.
        /// </summary>
        private static uint MapToXmlBusMode(EBusMode mode, EFieldbusType type)
        {
            if (type == EFieldbusType.Hart && mode == EBusMode.HART_Multidrop)
            {
                return 1;
            }
            return (uint)mode;
        }

        /// <summary>
        /// This reverses MapToXmlBusMode, so a HART module round-trips HART_Multidrop to 1 and
        /// back. On a non-HART module, a stored 1 is simply cast to whichever EBusMode member has
        /// that value.
        /// </summary>
        private static EBusMode MapToEBusMode(uint enumValue, EFieldbusType type)
        {
            if (type == EFieldbusType.Hart && enumValue == 1)
            {
                return EBusMode.HART_Multidrop; //interpret this enumvalue as multidrop for a HART module
            }
            return (EBusMode)enumValue;
        }

        /// <summary>
        /// Lists the bus modes offered for the installed fieldbus module. NotAvailable yields an empty
        /// list, so no mode can be picked. Unknown module types fall back to StandardMode alone.
        /// </summary>
        private static IEnumerable<EBusMode> GetAllowedValues(EFieldbusType type)
        {
            // This is an iterator, so nothing runs until the sequence is enumerated. In the
            // constructor that happens once, through ToArray.
            switch(type)
            {
                case EFieldbusType.NotAvailable:
                    break;
                // An FF module offers only FF_M0.
                case EFieldbusType.FF:
                    yield return EBusMode.FF_M0;
                    break;
                // PA, Profibus and Profinet modules all share the same two choices, FF_M0 and
                // StandardMode.
                case EFieldbusType.PA:
                case EFieldbusType.Profibus:
                case EFieldbusType.Profinet:
                    yield return EBusMode.FF_M0;
                    yield return EBusMode.StandardMode;
                    break;
                // A HART module offers HART_Multidrop, which MapToXmlBusMode stores as 1,
                // alongside StandardMode.
                case EFieldbusType.Hart:
                    yield return EBusMode.HART_Multidrop;
                    yield return EBusMode.StandardMode;
                    break;
                default:
                    yield return EBusMode.StandardMode;
                    break;
            }
        }
    }
}
