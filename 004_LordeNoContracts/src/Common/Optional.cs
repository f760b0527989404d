/*
 * Wraps a property with a flag telling whether it is relevant. The constructor fixes both, and
 * property grids show the wrapped value expandable.
 */
using System.ComponentModel;

namespace LordeNo.Contracts.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Optional<T>
    {
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public T Property { get; private set; }

        public bool IsRelevant { get; private set; }

        public Optional(T property, bool isRelevant)
        {
            Property = property;
            IsRelevant = isRelevant;
        }
    }
}
