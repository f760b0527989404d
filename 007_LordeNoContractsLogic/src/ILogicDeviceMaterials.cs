/*
 * Editable list of device materials, with Add and Remove alongside the exposed IList.
 */
namespace LordeNo.Contracts.Logic
{
    using System.Collections.Generic;

    public interface ILogicDeviceMaterials : IEditState
    {
        IList<ILogicDeviceMaterial> DeviceMaterials { get; }

        void Add(ILogicDeviceMaterial deviceMaterial);
        void Remove(ILogicDeviceMaterial deviceMaterial);
    }

}
