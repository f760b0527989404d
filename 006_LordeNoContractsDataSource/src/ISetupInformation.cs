/*
 * Summarizes a setup by device type, primary result, channel count held as a ushort, and an info
 * value.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ISetupInformation
    {
        string DeviceType { get; }

        EPrimaryResultId PrimaryMeasResult { get; }

        ushort NumberOfChannels { get; }

        EExampleSetupInfo Info { get; }
    }
}
