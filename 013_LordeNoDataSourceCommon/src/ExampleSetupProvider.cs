/*
 * Keeps a fixed table of example setups, each a descriptive key paired with a function that
 * returns an embedded setup resource. ExampleSetups exposes the keys, and SetCurrentSetupFromInfo
 * looks up the caller's key, loads the matching bytes into the device data and clears its change
 * state when it is a DeviceData.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Models.Setup;
using LordeNo.DataSource.Common.Resources;
using System;
using System.Collections.Generic;

namespace LordeNo.DataSource.Common
{
    public class ExampleSetupProvider : IExampleSetupProvider
    {
        /// <summary>
        /// The values are functions, so a resource's bytes are fetched only when that setup is
        /// applied. Lookups use the default comparer, so they depend on how SetupInformation
        /// defines equality.
        /// </summary>
        private readonly Dictionary<ISetupInformation, Func<byte[]>> m_KnownSetups = new Dictionary<ISetupInformation, Func<byte[]>>();

        public ExampleSetupProvider()
        {
            // Each key names a device, the primary result it measures, a count and an info code;
            // the order here is the order ExampleSetups yields.
            m_KnownSetups.Add(new SetupInformation("G721", EPrimaryResultId.NormVolumeFlow, 2, EExampleSetupInfo.G721), () => Resource.G721_Std_Volume_Flow);
            m_KnownSetups.Add(new SetupInformation("F721", EPrimaryResultId.ThermalFlow, 1, EExampleSetupInfo.F721), () => Resource.F721_Heat_Flow);
            m_KnownSetups.Add(new SetupInformation("F704", EPrimaryResultId.VolumeFlow, 1, EExampleSetupInfo.F704), () => Resource.F704_Volume_Flow);
            m_KnownSetups.Add(new SetupInformation("G809", EPrimaryResultId.VolumeFlow, 2, EExampleSetupInfo.G809), () => Resource.G809_Volume_Flow);
        }

        public IEnumerable<ISetupInformation> ExampleSetups
        {
            get { return m_KnownSetups.Keys; }
        }

        public void SetCurrentSetupFromInfo(IDeviceData deviceData, ISetupInformation exampleSetup)
        {
            if (deviceData == null)
            {
                throw new ArgumentNullException("deviceData");
            }
            if (exampleSetup == null)
            {
                throw new ArgumentNullException("exampleSetup");
            }
            // The key must be one of the instances from ExampleSetups or equal to one; any other
            // key throws before the device data is touched.
            if (!m_KnownSetups.ContainsKey(exampleSetup))
            {
                throw new InvalidOperationException(string.Format("The setup {0} is unknown", exampleSetup));
            }
            var data = m_KnownSetups[exampleSetup]();
            deviceData.SetCurrentSetup(data);

            // Clearing the change state makes the freshly applied example look unmodified; other
            // IDeviceData implementations keep whatever state SetCurrentSetup leaves.
            var castedDeviceData = deviceData as DeviceData;
            if (castedDeviceData != null)
            {
                castedDeviceData.UnChange();
            }
        }
    }
}
