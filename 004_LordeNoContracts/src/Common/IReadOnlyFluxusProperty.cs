/*
 * Read-only typed property with value, default and default flag; the out parameter allows
 * covariant assignment.
 */
using System.ComponentModel;

namespace LordeNo.Contracts.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IReadOnlyFluxusProperty<out TValue> : IFluxusProperty
    {
        TValue Value { get; }
        TValue DefaultValue { get; }
        bool HasDefault { get; }
    }
}
