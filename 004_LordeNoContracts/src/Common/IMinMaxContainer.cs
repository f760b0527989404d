namespace LordeNo.Contracts.Common
{
    // hides T Value, which might be null
    public interface IMinMaxContainer<out T>
    {
        T MinValue { get; }
        T MaxValue { get; }
        bool User { get; }
    }
}
