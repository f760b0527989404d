/*
 * Base property contract carrying only an unlocalized name, shown expandable in property grids.
 */
using System.ComponentModel;

namespace LordeNo.Contracts.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IFluxusProperty
    {
        string UnlocalizedName { get; }

    }
}
