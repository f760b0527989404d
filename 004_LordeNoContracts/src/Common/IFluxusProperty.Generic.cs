/*
 * Settable typed property that adds a value, its default, and whether a default exists; property
 * grids show it expandable.
 */
using System.ComponentModel;

namespace LordeNo.Contracts.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IFluxusProperty<TValue> : IFluxusProperty
    {
        TValue Value { get; set; }
        TValue DefaultValue { get; }
        bool HasDefault { get; }
    }
}
