/*
 * Base of every difference record: a difference type plus the index of the compared item it
 * concerns. Equality and hashing are built from those two values, and each subclass extends them.
 */
using System;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.MatchEngine {

    internal class Difference : IEquatable<IDifference>, IDifference {

        private const int HashPrime = 139;

        protected Difference(
            DifferenceType type,
            int index) {
            DifferenceType = type;
            MatchIndex = index;
        }

        /// <summary>
        /// The hash is type hash * 139 + index, so a type hashing to 2 at index 3 gives 281.
        /// </summary>
        public override int GetHashCode() {
            var hash = DifferenceType.GetHashCode();
            return hash * HashPrime + MatchIndex.GetHashCode();
        }

        public override bool Equals(object obj) {
            if (null == obj) {
                return false;
            }
            // Any object that is not an IDifference becomes null here and so compares unequal.
            var other = obj as IDifference;
            return Equals(other);
        }

        public bool Equals(IDifference other) {
            if (null == other) {
                return false;
            }
            if (DifferenceType != other.DifferenceType) {
                return false;
            }
            return MatchIndex == other.MatchIndex;
        }

        public DifferenceType DifferenceType { get; private set; }

        public int MatchIndex { get; private set; }

    }

}
