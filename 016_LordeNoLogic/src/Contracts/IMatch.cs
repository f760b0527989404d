using System;
using System.Collections.Generic;

namespace LordeNo.Logic.Contracts
{
    /// <summary>
    /// The match of one reference item against the items of the compare set.
    /// </summary>
    public interface IItemMatch<V> : IDisposable
        where V : class, IMatchableValue<V>
    {
        bool Differing { get; }
        IEnumerable<IDifference> Differences { get; }
        IContainerMatch<V> Container { get; }
    }

    public interface IValueMatch<V> : IItemMatch<V>
        where V : class, IMatchableValue<V>
    {
        V Reference { get; }
        V[] CompareSet { get; }

        void ValueChanged(V value);
    }

    /// <summary>
    /// The match of a reference container; the container reports added, removed and cleared
    /// items to it.
    /// </summary>
    public interface IContainerMatch<V> : IItemMatch<V>
        where V : class, IMatchableValue<V>
    {
        IMatchableContainer<V> Reference { get; }
        IMatchableContainer<V>[] CompareSet { get; }
        IEnumerable<IValueMatch<V>> ValueMatches { get; }
        IEnumerable<IContainerMatch<V>> ChildContainerMatches { get; }

        void Cleared(IMatchableContainer<V> container);
        void ChildContainerAdded(IMatchableContainer<V> container, IMatchableContainer<V> childContainer);
        void ChildContainerRemoved(IMatchableContainer<V> container, IMatchableContainer<V> childContainer);
        void ValueAdded(IMatchableContainer<V> container, V value);
        void ValueRemoved(IMatchableContainer<V> container, V value);
    }
}
