/*
 * Records a difference tied to a reference container. It adds the identity of that container to
 * the type and index that Difference already keeps. The public constructor fixes the type to
 * DifferenceType.Container. The protected one lets the missing-child and missing-value subclasses
 * pass their own type and extend the hash and equality chain.
 */
using System;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {

    internal class ContainerDifference<V>
        : Difference
        , IEquatable<IContainerDifference<V>>
        , IContainerDifference<V>
        where V : class,IMatchableValue<V> {

        private const int HashPrime = 227;

        protected ContainerDifference(
            DifferenceType differenceType,
            int compareIndex,
            IMatchableContainer<V> reference)
            : base(differenceType, compareIndex) {
            ReferenceContainer = reference;
        }

        public ContainerDifference(
            int compareIndex,
            IMatchableContainer<V> reference)
            : this(
                DifferenceType.Container,
                compareIndex,
                reference) {
        }

        /// <summary>
        /// The hash is base hash * 227 + container hash, so a base of 281 and a container hash of 5
        /// give 63792. A null container leaves the base hash unchanged.
        /// </summary>
        public override int GetHashCode() {
            int hash = base.GetHashCode();
            if (null != ReferenceContainer) {
                hash = hash * HashPrime + ReferenceContainer.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj) {
            if (!base.Equals(obj)) {
                return false;
            }
            var other = obj as IContainerDifference<V>;
            return Equals(other);
        }

        /// <summary>
        /// Type and index are checked again, so this overload holds when it is called directly.
        /// Containers then match by identity, not by content.
        /// </summary>
        public bool Equals(IContainerDifference<V> other) {
            if (null == other || !base.Equals(other)) {
                return false;
            }
            return object.ReferenceEquals(
                ReferenceContainer,
                other.ReferenceContainer);
        }

        public IMatchableContainer<V> ReferenceContainer { get; private set; }

    }

}
