/*
 * A usage setting with supported values, plus four byte-valued qualified thresholds: front and
 * back, each with upper and lower.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IThresholds
    {
        IFluxusPropertyWithSupportedValues<EUsage> Usage { get; }

        IQualifiedFluxusProperty<byte> FrontUpper { get; }

        IQualifiedFluxusProperty<byte> FrontLower { get; }

        IQualifiedFluxusProperty<byte> BackUpper { get; }

        IQualifiedFluxusProperty<byte> BackLower { get; }
    }
}
