/*
 * Pairs a usage setting with a temperature difference value carrying a unit.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IThermalLowCut
    {
        IFluxusProperty<EUsage> Usage { get; }

        IQualifiedFluxusProperty<double> TempDiff { get; }
    }
}
