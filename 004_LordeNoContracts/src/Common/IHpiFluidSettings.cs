/*
 * Read-only density at BC, flow calibration factor and analytic working point, each wrapped with a
 * relevance flag.
 */
namespace LordeNo.Contracts.Common
{
    public interface IHpiFluidSettings
    {
        Optional<IQualifiedReadOnlyFluxusProperty<double>> DensityAtBC { get; }

        Optional<IQualifiedReadOnlyFluxusProperty<double>> FlowCalibrationFactor { get; }

        Optional<IQualifiedReadOnlyFluxusProperty<double>> AnalyticWorkingPoint { get; }
    }
}
