/*
 * Typed property that also exposes an enumerable of the values it supports, shown expandable in
 * property grids.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace LordeNo.Contracts.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IFluxusPropertyWithSupportedValues<T> : IFluxusProperty<T>, IFluxusProperty
    {
        IEnumerable<T> SupportedValues { get; }
    }
}
