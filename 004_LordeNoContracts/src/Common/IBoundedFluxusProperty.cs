namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// A property whose value is bounded by a minimum and a maximum.
    /// </summary>
    public interface IBoundedFluxusProperty<TValue> : IFluxusProperty<TValue>, IMinMaxContainer<TValue>
    {
    }
}
