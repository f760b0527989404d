/*
 * Marks a child container, linked to the compared item at the given index, for the reference
 * container, with the type fixed to MissingChildContainer. Two records are equal only when type,
 * index, reference container and missing child all agree. Both containers are compared by
 * identity.
 */
using System;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {

    internal class MissingChildContainerDifference<V>
        : ContainerDifference<V>
        , IEquatable<IMissingChildContainerDifference<V>>
        , IMissingChildContainerDifference<V>
        where V : class,IMatchableValue<V> {

        private const int HashPrime = 251;

        public MissingChildContainerDifference(
            int compareIndex,
            IMatchableContainer<V> reference,
            IMatchableContainer<V> match)
            : base(
                DifferenceType.MissingChildContainer,
                compareIndex,
                reference) {
            MissingChildContainer = match;
        }

        /// <summary>
        /// This continues the chain as container-level hash * 251 + child hash, so 63792 and a
        /// child hash of 4 give 16011796. A null child adds nothing.
        /// </summary>
        public override int GetHashCode() {
            int hash = base.GetHashCode();
            if (null != MissingChildContainer) {
                hash = hash * HashPrime + MissingChildContainer.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj) {
            if (!base.Equals(obj)) {
                return false;
            }
            var other = obj as IMissingChildContainerDifference<V>;
            return Equals(other);
        }

        public bool Equals(IMissingChildContainerDifference<V> other) {
            if (null == other || !base.Equals(other)) {
                return false;
            }
            return object.ReferenceEquals(
                MissingChildContainer,
                other.MissingChildContainer);
        }

        public IMatchableContainer<V> MissingChildContainer { get; private set; }

    }

}
