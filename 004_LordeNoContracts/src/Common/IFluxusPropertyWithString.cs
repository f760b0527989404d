/*
 * String property that also reports the maximum number of characters it allows.
 */
using System.ComponentModel;

namespace LordeNo.Contracts.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IFluxusPropertyWithString : IFluxusProperty<string>, IFluxusProperty
    {
        uint MaxChars { get; }
    }
}
