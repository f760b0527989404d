/*
 * A signal snapshot property that also carries a unit.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IQualifiedSignalSnapProperty<out TValue> : ISignalSnapProperty<TValue>, ISignalSnapProperty
    {
        IUnit Unit { get; }
    }
}
