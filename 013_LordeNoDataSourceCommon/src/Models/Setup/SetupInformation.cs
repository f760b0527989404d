/*
 * Immutable description of a setup to create: device type, primary measurement result, channel
 * count and example setup kind, all fixed in the constructor and exposed through getters with
 * private setters.
 */
using LordeNo.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.DataSource.Common.Models.Setup
{
    /// <summary>
    /// Holds all data needed for creating the fluxus setup.
    /// </summary>
    internal class SetupInformation : ISetupInformation
    {
        public SetupInformation( string deviceType,  EPrimaryResultId measResult, ushort numberOfChannels, EExampleSetupInfo setupType)
        {
            DeviceType = deviceType;
            PrimaryMeasResult = measResult;
            NumberOfChannels = numberOfChannels;
            Info = setupType;
        }
        public string DeviceType { get; private set; }
        public EPrimaryResultId PrimaryMeasResult { get; private set; }
        public ushort NumberOfChannels { get; private set; }
        public EExampleSetupInfo Info { get; private set; }
    }
}
