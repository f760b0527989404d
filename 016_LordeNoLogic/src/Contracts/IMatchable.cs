using System.Collections.Generic;

using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Contracts
{
    /// <summary>
    /// An item of a tree that the match engine compares with the items of the same CompareId in
    /// other trees. The match reports back through OnDifferingChanged and OnDifferencesChanged.
    /// </summary>
    public interface IMatchableItem<V>
        where V : class, IMatchableValue<V>
    {
        string CompareId { get; }
        IMatchableContainer<V> Container { get; }

        void Unbind();
        void OnDifferingChanged(bool newValue);
        void OnDifferencesChanged();
    }

    /// <summary>
    /// A leaf of a matchable tree. Bind hands it the match that evaluates it.
    /// </summary>
    public interface IMatchableValue<V> : IMatchableItem<V>
        where V : class, IMatchableValue<V>
    {
        DifferenceType DiffersTo(IMatchableValue<V> other);
        void Bind(IValueMatch<V> sink);
    }

    /// <summary>
    /// A node of a matchable tree: its values and child containers, found by CompareId.
    /// </summary>
    public interface IMatchableContainer<V> : IMatchableItem<V>
        where V : class, IMatchableValue<V>
    {
        IEnumerable<V> Values { get; }
        IEnumerable<IMatchableContainer<V>> ChildContainers { get; }

        V GetValueById(string id);
        IMatchableContainer<V> GetChildContainerById(string id);

        void Bind(IContainerMatch<V> sink);
    }

    /// <summary>
    /// A setup value as the setup matching compares it.
    /// </summary>
    public interface IMatchableTransmitterValue : IMatchableValue<IMatchableTransmitterValue>, ITransmitterValueBase
    {
    }
}
