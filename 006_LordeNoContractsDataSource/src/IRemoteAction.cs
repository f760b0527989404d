/*
 * Pairs a fixed action type with an enabled flag and an ActivatedBy string property.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IRemoteAction
    {
        ERemoteActionType Type { get; }

        IFluxusProperty<bool> IsEnabled { get; }

        IFluxusPropertyWithString ActivatedBy { get; }
    }
}
