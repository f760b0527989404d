/*
 * A non-generic base carrying an unlocalized name, and a covariant generic form that adds a typed
 * value.
 */
namespace LordeNo.Contracts.DataSource
{
    public interface ISignalSnapProperty
    {
        string UnlocalizedName { get; }
    }

    public interface ISignalSnapProperty<out TValue> : ISignalSnapProperty
    {
        TValue Value { get; }
    }
}
