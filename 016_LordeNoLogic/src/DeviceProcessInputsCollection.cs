/*
 * Builds a device's process input collection from a sequence of pin sources. For each source it
 * creates a DeviceProcessInput with this collection as container, keeps it in the list behind
 * DeviceProcessInputs, and registers it through AddItem.
 */
using System;
using System.Collections.Generic;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceProcessInputsCollection : TransmitterItemContainerBase, ILogicDeviceProcessInputs
    {
        private readonly IList<ILogicDeviceProcessInput> m_DeviceProcessInputs;

        public DeviceProcessInputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<IDeviceProcessInput> processInputs)
            : base(container, nameLocalizationInfo, true)
        {
            m_DeviceProcessInputs = new List<ILogicDeviceProcessInput>();

            foreach (var processInput in processInputs)
            {
                // Pins with a null or empty name get no wrapper. For example, sources named A,
                // empty and B yield two entries, A then B, in source order, so no
                // DeviceProcessInput is built with an empty name.
                if (string.IsNullOrEmpty(processInput.DevicePin.Name))
                {
                    continue;
                }

                var input = new DeviceProcessInput(this, processInput);
                m_DeviceProcessInputs.Add(input);
                AddItem(input);
            }
        }

        public IList<ILogicDeviceProcessInput> DeviceProcessInputs => m_DeviceProcessInputs;

        public void Add(ILogicDeviceProcessInput processInput)
        {
            throw new NotImplementedException();
        }

        public void Remove(ILogicDeviceProcessInput processInput)
        {
            throw new NotImplementedException();
        }
    }
}
