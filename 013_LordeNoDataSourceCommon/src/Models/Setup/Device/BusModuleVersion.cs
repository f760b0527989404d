/*
 * Copies a device's bus module version fields into read-only properties once, at construction.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common.Models.Setup.Device
{
    internal class BusModuleVersion : ModelBase, IBusModuleVersion
    {
        public BusModuleVersion(DeviceBusModuleVersion busModuleVersion)
        {
            // Main and sub version become the major and minor parts. If either int cast gives a
            // negative number, the System.Version constructor throws ArgumentOutOfRangeException.
            Version = new System.Version((int)busModuleVersion.MainVersion, (int)busModuleVersion.SubVersion);
            Release = busModuleVersion.Release;
            DeviceRevision = busModuleVersion.Revision;
        }

        public System.Version Version { get; private set; }

        public uint Release { get; private set; }

        public uint DeviceRevision { get; private set; }
    }
}
