namespace LordeNo.Logic.Contracts
{
    public enum DifferenceType
    {
        Nothing,
        Container,
        Value,
        DifferentValue,
        MissingValue,
        MissingChildContainer
    }

    /// <summary>
    /// One difference found by a match; MatchIndex is the index into the compare set.
    /// </summary>
    public interface IDifference
    {
        DifferenceType DifferenceType { get; }
        int MatchIndex { get; }
    }

    public interface IContainerDifference<V> : IDifference
        where V : class, IMatchableValue<V>
    {
        IMatchableContainer<V> ReferenceContainer { get; }
    }

    /// <summary>
    /// A value of a compared container that the reference container lacks.
    /// </summary>
    public interface IMissingValueDifference<V> : IContainerDifference<V>
        where V : class, IMatchableValue<V>
    {
        V MissingValue { get; }
    }

    /// <summary>
    /// A child container of a compared container that the reference container lacks.
    /// </summary>
    public interface IMissingChildContainerDifference<V> : IContainerDifference<V>
        where V : class, IMatchableValue<V>
    {
        IMatchableContainer<V> MissingChildContainer { get; }
    }

    public interface IValueDifference<V> : IDifference
        where V : class, IMatchableValue<V>
    {
        V ReferenceValue { get; }
    }

    /// <summary>
    /// A compared value whose content differs from the reference value.
    /// </summary>
    public interface IValueContentDifference<V> : IValueDifference<V>
        where V : class, IMatchableValue<V>
    {
        V MatchedValue { get; }
    }
}
