/*
 * Editable list of device process outputs, with Add and Remove alongside the exposed IList.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicDeviceProcessOutputs : IEditState
    {
        IList<ILogicDeviceProcessOutput> DeviceProcessOutputs { get; }

        void Add(ILogicDeviceProcessOutput processOutput);
        void Remove(ILogicDeviceProcessOutput processOutput);
    }

}
