/*
 * Editable list of device fluids, with Add and Remove alongside the exposed IList.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicDeviceFluids : IEditState
    {
        IList<ILogicDeviceFluid> DeviceFluids { get; }

        void Add(ILogicDeviceFluid deviceFluid);
        void Remove(ILogicDeviceFluid deviceFluid);
    }

}
