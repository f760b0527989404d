/*
 * Indexable list of serial interfaces under one edit state.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicDeviceSerialInterfaces : IEditState
    {
        IList<ILogicDeviceSerialInterface> DeviceSerialInterfaces { get; }
    }

}
