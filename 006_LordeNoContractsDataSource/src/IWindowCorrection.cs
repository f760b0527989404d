/*
 * Pairs a usage setting with a bounded correction factor.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IWindowCorrection
    {
        IFluxusProperty<EUsage> Usage { get; }

        IBoundedFluxusProperty<double> Factor { get; }
    }
}
