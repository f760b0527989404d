/*
 * Settable, bounded typed property with minimum and maximum values, a user flag and a unit.
 */
using System.ComponentModel;

namespace LordeNo.Contracts.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IQualifiedFluxusProperty<TValue> : IBoundedFluxusProperty<TValue>, IFluxusProperty<TValue>, IFluxusProperty, IMinMaxContainer<TValue>
    {
        IUnit Unit { get; }
    }
}
