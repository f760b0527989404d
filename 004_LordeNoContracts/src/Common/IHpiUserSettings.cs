/*
 * User-editable counterparts of the three HPI fluid values, each with its own boolean active
 * switch. Every entry is wrapped in Optional, so each also carries a relevance flag beside the
 * property itself.
 */
namespace LordeNo.Contracts.Common
{
    public interface IHpiUserSettings
    {
        Optional<IFluxusProperty<bool>> UserDensityAtBCActive { get; }

        Optional<IFluxusProperty<bool>> UserFlowCalibrationFactorActive { get; }

        Optional<IFluxusProperty<bool>> UserAnalyticWorkingPointActive { get; }

        Optional<IQualifiedFluxusProperty<double>> DensityAtBC { get; }

        Optional<IQualifiedFluxusProperty<double>> FlowCalibrationFactor { get; }

        Optional<IQualifiedFluxusProperty<double>> AnalyticWorkingPoint { get; }
    }
}
