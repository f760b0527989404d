/*
 * Connection settings of a device: fieldbus, RS232 and debug serial interfaces, the fieldbus mode
 * with its supported values, device address, bus port, and write protection and simulation flags.
 * A BacNet group and an Ethernet group follow, the latter with IPv4 and IPv6 switches, DHCP, bus
 * inputs, and IPv4 address, gateway, mask and port.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface IDeviceConnections
  {
    ISerialInterface FieldbusInterface { get; }

    ISerialInterface Rs232Interface { get; }

    ISerialInterface DebugInterface { get; }

    IFluxusPropertyWithSupportedValues<EBusMode> FieldbusMode { get; }

    IBoundedFluxusProperty<byte> DeviceAddress { get; }

    IBoundedFluxusProperty<ushort> BusPort { get; }

    IFluxusProperty<bool> IsWriteProtectionEnabled { get; }

    IFluxusProperty<bool> IsSimulationModeEnabled { get; }

    // Communication: Bacnet
    IBoundedFluxusProperty<uint> BacNetDeviceInstance { get; }

    IBoundedFluxusProperty<byte> BacNetMaxMaster { get; }

    IBoundedFluxusProperty<byte> BacNetMaxInfoFrames { get; }

    // Communication: Ethernet
    IFluxusProperty<bool> IsIP4AdressEnabled { get; }

    IFluxusProperty<bool> IsIP6AdressEnabled { get; }

    IFluxusProperty<bool> IsIP4DHCPEnabled { get; }

    IFluxusProperty<bool> IsInputsViaBusEnabled { get; }

    IIP4 IP4Address { get; }

    IIP4 IP4Gateway { get; }

    /// <summary>
    /// Held as a bounded byte, unlike IP4Address and IP4Gateway, which are IIP4 values.
    /// </summary>
    IBoundedFluxusProperty<byte> IP4NetworkMask { get; }

    IBoundedFluxusProperty<ushort> IP4Port { get; }
  }
}
