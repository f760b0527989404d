/*
 * Records that the reference value and the compared value at the given index differ in content,
 * and keeps both instances. ValueMatch builds it whenever DiffersTo reports anything other than
 * Nothing.
 */
using System;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {

    internal class ValueContentDifference<V>
        : ValueDifference<V>
        , IEquatable<IValueContentDifference<V>>
        , IValueContentDifference<V>
        where V : class,IMatchableValue<V> {

        private const int HashPrime = 191;

        public ValueContentDifference(
            int compareIndex,
            V reference,
            V match)
            : base(DifferenceType.DifferentValue, compareIndex, reference) {
            MatchedValue = match;
        }

        /// <summary>
        /// MatchedValue must be non-null, since its hash is taken with no guard. ValueMatch builds
        /// this record only for non-null compare entries.
        /// </summary>
        public override int GetHashCode() {
            int hash = base.GetHashCode();
            hash = hash * HashPrime + MatchedValue.GetHashCode();
            return hash;
        }

        /// <summary>
        /// The base check covers type, index and reference value identity, so only the matched
        /// instance is left to compare.
        /// </summary>
        public override bool Equals(object obj) {
            if (!base.Equals(obj)) {
                return false;
            }
            var other = obj as IValueContentDifference<V>;
            return Equals(other);
        }

        public bool Equals(IValueContentDifference<V> other) {
            if (null == other) {
                return false;
            }
            return object.ReferenceEquals(MatchedValue, other.MatchedValue);
        }

        public V MatchedValue { get; private set; }

    }

}
