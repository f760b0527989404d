/*
 * Groups a device's serial interfaces, fieldbus settings and network settings under one edit
 * state.
 */
namespace LordeNo.Contracts.Logic
{
    public interface ILogicDeviceConnections : IEditState
    {
        ILogicDeviceSerialInterfaces DeviceSerialInterfaces { get; }
        ILogicFieldbusSettings FieldbusSettings { get; }
        ILogicNetwork NetworkSettings { get; }
    }
}
