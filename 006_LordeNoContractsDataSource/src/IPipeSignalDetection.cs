/*
 * Groups a usage setting with absolute and relative threshold values, each exposed as a property
 * object.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IPipeSignalDetection
    {
        IFluxusProperty<EUsage> Usage { get; }

        IQualifiedFluxusProperty<double> ThresholdAbsolute { get; }

        IQualifiedFluxusProperty<double> ThresholdRelative { get; }
    }
}
