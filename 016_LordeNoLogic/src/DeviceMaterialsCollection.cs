/*
 * Holds a list of materials inside the transmitter item tree. The constructor wraps each
 * descriptor from the given sequence in a new DeviceMaterial, keeping their order, and Add and
 * Remove then change that same list directly.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceMaterialsCollection : TransmitterItemContainerBase, ILogicDeviceMaterials, IEditState
    {
        private readonly IList<ILogicDeviceMaterial> m_DeviceMaterials;

        public DeviceMaterialsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<uint> materials)
            : base(container, nameLocalizationInfo, true)
        {
            m_DeviceMaterials = new List<ILogicDeviceMaterial>();
            // An empty sequence leaves the list empty, and a repeated descriptor produces a
            // separate DeviceMaterial each time.
            foreach (uint materialDescriptor in materials)
            {
                var logicDeviceFluid = new DeviceMaterial(materialDescriptor);
                m_DeviceMaterials.Add(logicDeviceFluid);
            }
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by callers through it also change this
        /// collection.
        /// </summary>
        public IList<ILogicDeviceMaterial> DeviceMaterials
        {
            get { return m_DeviceMaterials; }
        }

        public void Add(ILogicDeviceMaterial item)
        {
            m_DeviceMaterials.Add(item);
        }

        /// <summary>
        /// List.Remove takes out only the first item that compares equal. DeviceMaterial does not
        /// override Equals, so only the same instance is removed, not another material with the
        /// same descriptor.
        /// </summary>
        public void Remove(ILogicDeviceMaterial item)
        {
            m_DeviceMaterials.Remove(item);
        }
    }
}
