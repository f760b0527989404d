/*
 * Editable list of device process inputs, with Add and Remove alongside the exposed IList.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicDeviceProcessInputs : IEditState
    {
        IList<ILogicDeviceProcessInput> DeviceProcessInputs { get; }

        void Add(ILogicDeviceProcessInput processInput);
        void Remove(ILogicDeviceProcessInput processInput);
    }

}
