/*
 * Records a MissingValue difference for the reference container at a compare index and carries the
 * value concerned. Equality needs matching type, index and reference container, then the same
 * MissingValue instance. Hashing layers the same way as the container record.
 */
using System;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {

    internal class MissingValueDifference<V>
        : ContainerDifference<V>
        , IEquatable<IMissingValueDifference<V>>
        , IMissingValueDifference<V>
        where V : class,IMatchableValue<V> {

        private const int HashPrime = 251;

        public MissingValueDifference(
            int compareIndex,
            IMatchableContainer<V> reference,
            V match)
            : base(DifferenceType.MissingValue, compareIndex, reference) {
            MissingValue = match;
        }

        /// <summary>
        /// The hash is container-level hash * 251 + value hash. A null value is skipped, which
        /// stays consistent with Equals, where two nulls are reference-equal.
        /// </summary>
        public override int GetHashCode() {
            int hash = base.GetHashCode();
            if (null != MissingValue) {
                hash = hash * HashPrime + MissingValue.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj) {
            if (!base.Equals(obj)) {
                return false;
            }
            var other = obj as IMissingValueDifference<V>;
            return Equals(other);
        }

        public bool Equals(IMissingValueDifference<V> other) {
            if (null == other || !base.Equals(other)) {
                return false;
            }
            return object.ReferenceEquals(
                MissingValue,
                other.MissingValue);
        }

        public V MissingValue { get; private set; }

    }

}
