/*
 * Fieldbus configuration. Plain read-only values report whether and which fieldbus is fitted.
 * Editable values set bus mode, device address, Modbus TCP port type and port, and switches for
 * inputs via fieldbus, write protection and simulation mode.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicFieldbusSettings : IEditState
    {
        bool IsFieldBusEquipped { get; }
        EFieldbusType FieldBusType { get; }
        ITransmitterValue<EBusMode> BusMode { get; }
        ITransmitterValue<uint> DeviceAddress { get; }
        ITransmitterValue<EModbusTcpPortType> ModbusTcpPortType { get; }
        ITransmitterValue<uint> ModbusTcpPort { get; }

        ITransmitterValue<bool> IsInputsViaFieldbusEnabled { get; }
        ITransmitterValue<bool> IsWriteProtectionEnabled { get; }
        ITransmitterValue<bool> IsSimulationModeEnabled { get; }

        /// <summary>
        /// BacNet address, instance and master/frame limits are unsigned integer values.
        /// </summary>
        ITransmitterValue<uint> BacNetMacAddress { get; }
        ITransmitterValue<uint> BacNetDeviceInstance { get; }
        ITransmitterValue<uint> BacNetMaxMaster { get; }
        ITransmitterValue<uint> BacNetMaxInfoFrames { get; }
    }
}
