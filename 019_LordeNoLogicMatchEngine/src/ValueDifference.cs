/*
 * Records a difference tied to a single reference value, adding its identity to the type and index
 * of Difference. The public constructor uses DifferenceType.Value. The protected one lets
 * ValueContentDifference pass DifferentValue and extend the chain.
 */
using System;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {

    internal class ValueDifference<V>
        : Difference
        , IEquatable<IValueDifference<V>>
        , IValueDifference<V>
        where V : class,IMatchableValue<V> {

        private const int HashPrime = 191;

        protected ValueDifference(
            DifferenceType differenceType,
            int compareIndex,
            V reference)
            : base(differenceType, compareIndex) {
            ReferenceValue = reference;
        }

        public ValueDifference(int compareIndex, V reference)
            : this(DifferenceType.Value, compareIndex, reference) {
        }

        public override int GetHashCode() {
            int hash = base.GetHashCode();
            // ReferenceValue must be non-null here. The hash is base hash * 191 + value hash.
            hash = hash * HashPrime + ReferenceValue.GetHashCode();
            return hash;
        }

        /// <summary>
        /// The base checks type and index first, so the typed overload only needs to compare the
        /// reference value by identity.
        /// </summary>
        public override bool Equals(object obj) {
            if (!base.Equals(obj)) {
                return false;
            }
            var other = obj as IValueDifference<V>;
            return Equals(other);
        }

        public bool Equals(IValueDifference<V> other) {
            if (null == other) {
                return false;
            }
            return object.ReferenceEquals(ReferenceValue, other.ReferenceValue);
        }

        public V ReferenceValue { get; private set; }

    }

}
