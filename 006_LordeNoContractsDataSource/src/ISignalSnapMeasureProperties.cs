/*
 * Measurement part of a signal snapshot: transit times, gain and signal-to-noise style values,
 * window start and sampling rate, and two bool flags.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ISignalSnapMeasureProperties
    {
        /// <summary>
        /// The first seven values are Optional and may be missing from a snapshot; window start,
        /// sampling rate and the two flags are not wrapped in Optional.
        /// </summary>
        Optional<IQualifiedSignalSnapProperty<double>> TransitTimeExpected { get; }

        Optional<IQualifiedSignalSnapProperty<double>> TransitTimeMeasured { get; }

        Optional<IQualifiedSignalSnapProperty<double>> Gain { get; }

        Optional<IQualifiedSignalSnapProperty<double>> SNR { get; }

        Optional<IQualifiedSignalSnapProperty<double>> SCNRUp { get; }

        Optional<IQualifiedSignalSnapProperty<double>> SCNRDown { get; }

        Optional<IQualifiedSignalSnapProperty<double>> SCNR { get; }

        IQualifiedSignalSnapProperty<double> WindowStart { get; }

        IQualifiedSignalSnapProperty<double> SamplingRate { get; }

        ISignalSnapProperty<bool> HasFlowDirectionModeEnabled { get; }

        ISignalSnapProperty<bool> HasPIGDetectionEnabled { get; }
    }
}
