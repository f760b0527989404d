/*
 * Builds a device's process output collection from a sequence of pin sources. For each source it
 * creates a DeviceProcessOutput with this collection as container, keeps it in the list returned
 * by DeviceProcessOutputs, and registers it through AddItem.
 */
using System;
using System.Collections.Generic;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceProcessOutputsCollection : TransmitterItemContainerBase, ILogicDeviceProcessOutputs
    {
        private readonly IList<ILogicDeviceProcessOutput> m_DeviceProcessOutputs;

        public DeviceProcessOutputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<IDeviceProcessOutput> processOutputs)
            : base(container, nameLocalizationInfo, true)
        {
            m_DeviceProcessOutputs = new List<ILogicDeviceProcessOutput>();

            foreach (var processOutput in processOutputs)
            {
                // Sources whose pin name is null or empty are skipped. For example, names X, null
                // and Y give two outputs, X then Y, so the list keeps source order minus the
                // unnamed pins.
                if (string.IsNullOrEmpty(processOutput.DevicePin.Name))
                {
                    continue;
                }

                var output = new DeviceProcessOutput(this, processOutput);
                m_DeviceProcessOutputs.Add(output);
                AddItem(output);
            }
        }

        public IList<ILogicDeviceProcessOutput> DeviceProcessOutputs => m_DeviceProcessOutputs;

        public void Add(ILogicDeviceProcessOutput processOutput)
        {
            throw new NotImplementedException();
        }

        public void Remove(ILogicDeviceProcessOutput processOutput)
        {
            throw new NotImplementedException();
        }
    }
}
