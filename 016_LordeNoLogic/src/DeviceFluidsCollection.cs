/*
 * Holds a list of fluids inside the transmitter item tree. The constructor wraps each descriptor
 * from the given sequence in a new DeviceFluid, keeping their order, and Add and Remove then
 * change that same list directly.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceFluidsCollection : TransmitterItemContainerBase, ILogicDeviceFluids, IEditState
    {
        private readonly IList<ILogicDeviceFluid> m_DeviceFluids;

        public DeviceFluidsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<uint> fluids)
            : base(container, nameLocalizationInfo, true)
        {
            m_DeviceFluids = new List<ILogicDeviceFluid>();
            // An empty sequence leaves the list empty, and a repeated descriptor produces a
            // separate DeviceFluid each time.
            foreach (uint fluidDescriptor in fluids)
            {
                var logicDeviceFluid = new DeviceFluid(fluidDescriptor);
                m_DeviceFluids.Add(logicDeviceFluid);
            }
        }
 
        /// <summary>
        /// Returns the internal list itself, so changes made by callers through it also change this
        /// collection.
        /// </summary>
        public IList<ILogicDeviceFluid> DeviceFluids
        {
            get { return m_DeviceFluids; }
        }

        public void Add(ILogicDeviceFluid item)
        {
            m_DeviceFluids.Add(item);
        }

        public void Remove(ILogicDeviceFluid item)
        {
            // List.Remove takes out only the first item that compares equal. DeviceFluid does not
            // override Equals, so only the same instance is removed, not another fluid with the
            // same descriptor.
            m_DeviceFluids.Remove(item);
        }
    }
}
