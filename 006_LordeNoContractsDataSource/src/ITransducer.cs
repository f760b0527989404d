/*
 * Transducer settings of a channel: fallback values, which sensor the setup uses, the Used values
 * for name, serial number, frequency, angle, soundspeed and geometry, and mounting distance, sound
 * path count and cable length.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ITransducer
    {
        ITransducerFallbackValues FallbackValues { get; }

        IFluxusProperty<ETransducerSensorToUse> SetupSensorToUse { get; }

        IFluxusPropertyWithString SetupName { get; }

        IFluxusPropertyWithString UsedSerialNumber { get; }

        /// <summary>
        /// The nominal frequency uses a read-only qualified property type, unlike the other Used
        /// values.
        /// </summary>
        IQualifiedReadOnlyFluxusProperty<double> UsedNominalFrequency { get; }

        IFluxusProperty<uint> UsedTransDesc { get; }

        IQualifiedFluxusProperty<double> UsedPiezoAngle { get; }

        IQualifiedFluxusProperty<double> UsedSoundspeed { get; }

        IQualifiedFluxusProperty<double> UsedSoundPathLength { get; }

        IQualifiedFluxusProperty<double> UsedEdgeOffset { get; }

        IQualifiedFluxusProperty<double> MountingDistance { get; }

        IBoundedFluxusProperty<uint> MountingSoundPathsNumber { get; }

        IQualifiedFluxusProperty<double> MountingCableLength { get; }
    }
}
