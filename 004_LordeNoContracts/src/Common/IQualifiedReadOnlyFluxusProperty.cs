/*
 * Read-only typed property that also carries its unit; TValue is covariant.
 */
namespace LordeNo.Contracts.Common
{
    public interface IQualifiedReadOnlyFluxusProperty<out TValue> : IReadOnlyFluxusProperty<TValue>, IFluxusProperty
    {
        IUnit Unit { get; }
    }
}
