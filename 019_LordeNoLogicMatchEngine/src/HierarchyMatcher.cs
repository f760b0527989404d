/*
 * Public entry points that start a top-level match, with no owning container, of a reference
 * container or value against a comparison set. They return only the contract interface of the
 * internal match type.
 */
using System.Collections.Generic;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {
    public static class HierarchyMatcher<V>
        where V : class,IMatchableValue<V> {

        public static IContainerMatch<V> CreateMatch(
            IMatchableContainer<V> reference,
            IEnumerable<IMatchableContainer<V>> compareSet) {
            var ret = new ContainerMatch<V>(null, reference, compareSet);
            return ret;
        }

        public static IValueMatch<V> CreateMatch(
            V reference,
            IEnumerable<V> compareSet) {
            var ret = new ValueMatch<V>(null, reference, compareSet);
            return ret;
        }

    }

}
