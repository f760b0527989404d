/*
 * Transducer part of a signal snapshot: serial number, distance with unit, and sound path count.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ISignalSnapTransducerProperties
    {
        ISignalSnapProperty<string> SerialNumber { get; }

        IQualifiedSignalSnapProperty<double> Distance { get; }

        ISignalSnapProperty<int> SoundPaths { get; }

        /// <summary>
        /// These last four values are Optional and may be absent from a snapshot.
        /// </summary>
        Optional<IQualifiedSignalSnapProperty<double>> MisPositioning { get; }

        Optional<IQualifiedSignalSnapProperty<double>> GeomMisPositioning { get; }

        Optional<IQualifiedSignalSnapProperty<double>> KeilTemperature { get; }

        Optional<IQualifiedSignalSnapProperty<double>> WiKoppelTemperature { get; }
    }
}
