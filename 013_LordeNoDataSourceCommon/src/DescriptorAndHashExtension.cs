/*
 * Defines equality for descriptor/hash identities and for media built on them. Comparers exposes
 * four comparers as shared singletons. The descriptor/hash comparer is the base rule, and the
 * medium comparer applies it to a medium's DescriptorAndHash. The fluid and material comparers add
 * their own property checks on top of that and reuse the medium hash code.
 * DescriptorAndHashExtension exposes the base rule as IsEqual extension methods through one static
 * Comparers instance.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.MediaLibraries;

namespace LordeNo.DataSource.Common
{
    public static class DescriptorAndHashExtension
    {
        /// <summary>
        /// One shared instance; Comparers holds no fields of its own, so both extension methods
        /// reach the same singleton comparers through it.
        /// </summary>
        private static readonly IComparers m_Comparers = new Comparers();

        public static bool IsEqual(this IDescriptorAndHash descriptorAndHash1, IDescriptorAndHash descriptorAndHash2)
        {
            return m_Comparers.DescriptorAndHashComparer.Equals(descriptorAndHash1, descriptorAndHash2);
        }

        /// <summary>
        /// Compares an object against a raw descriptor and hash pair without building a second
        /// IDescriptorAndHash; descriptorAndHash1 must be non-null.
        /// </summary>
        public static bool IsEqual(this IDescriptorAndHash descriptorAndHash1, ushort descriptor, ushort hash)
        {
            return m_Comparers.DescriptorAndHashComparer.Equals(descriptorAndHash1.Descriptor, descriptorAndHash1.Hash, descriptor, hash);
        }

    }

    public sealed class Comparers : IComparers

    {
        public IDescriptorAndHashComparer DescriptorAndHashComparer
        {
            get { return DescriptorAndHashComparerImp.Default; }
        }

        public IEqualityComparer<IMedium> MediumComparer
        {
            get { return MediumComparerImp.Default; }
        }

        public IEqualityComparer<ILibraryFluid> LibraryFluidComparer
        {
            get { return LibraryFluidComparerImp.Default; }
        }

        public IEqualityComparer<ILibraryMaterial> LibraryMaterialComparer
        {
            get { return LibraryMaterialComparerImp.Default; }
        }

        /// <summary>
        /// This is the base identity rule that the medium, fluid and material comparers here all
        /// build on.
        /// </summary>
        private class DescriptorAndHashComparerImp : IDescriptorAndHashComparer
        {
            internal static readonly IDescriptorAndHashComparer Default = new DescriptorAndHashComparerImp();

            public bool Equals(IDescriptorAndHash x, IDescriptorAndHash y)
            {
                return Equals(x.Descriptor, x.Hash, y.Descriptor, y.Hash);
            }

            /// <summary>
            /// Hashes decide only when both descriptors are identified by hash; otherwise the
            /// descriptors alone decide. Example: descriptors 5 and 7 with hashes 40 and 40 are
            /// equal if both descriptors are hash-identified, but if only one is, they compare as 5
            /// against 7 and are unequal.
            /// </summary>
            public bool Equals(ushort descriptor1, ushort hash1, ushort descriptor2, ushort hash2)
            {
                var isHash = Constants.Descriptor.IsIdentifiedByHash(descriptor1) && Constants.Descriptor.IsIdentifiedByHash(descriptor2);
                var isDescrEqual = EqualityComparer<ushort>.Default.Equals(descriptor1, descriptor2);
                var isHashEqual = EqualityComparer<ushort>.Default.Equals(hash1, hash2);

                if (isHash == false)
                {
                    return isDescrEqual;
                }
                return isHashEqual;
            }

            /// <summary>
            /// Consistent with Equals: two values equal by hash both have hash-identified
            /// descriptors and equal hashes. Two values equal by descriptor share one descriptor
            /// that is not hash-identified, so both hash by descriptor.
            /// </summary>
            public int GetHashCode(IDescriptorAndHash obj)
            {
                if (Constants.Descriptor.IsIdentifiedByHash(obj.Descriptor))
                {
                    return EqualityComparer<ushort>.Default.GetHashCode(obj.Hash);
                }
                return EqualityComparer<ushort>.Default.GetHashCode(obj.Descriptor);
            }
        }

        private class MediumComparerImp : IEqualityComparer<IMedium>
        {
            internal static readonly IEqualityComparer<IMedium> Default = new MediumComparerImp();

            /// <summary>
            /// x and y must be non-null, since their DescriptorAndHash properties are read
            /// directly.
            /// </summary>
            public bool Equals(IMedium x, IMedium y)
            {
                return DescriptorAndHashComparerImp.Default.Equals(x.DescriptorAndHash, y.DescriptorAndHash);
            }

            public int GetHashCode(IMedium obj)
            {
                return DescriptorAndHashComparerImp.Default.GetHashCode(obj.DescriptorAndHash);
            }
        }
        /// <summary>
        /// Fluids must match as media and also on all six listed flags; hashing by medium identity
        /// alone stays consistent because equal fluids are always equal media.
        /// </summary>
        private class LibraryFluidComparerImp: IEqualityComparer<ILibraryFluid>
        {
            internal static readonly IEqualityComparer<ILibraryFluid> Default = new LibraryFluidComparerImp();

            public bool Equals(ILibraryFluid x, ILibraryFluid y)
            {
                return MediumComparerImp.Default.Equals(x, y) &&
                    x.HasSteamCoeffs == y.HasSteamCoeffs &&
                    x.HasThermalCoeffs == y.HasThermalCoeffs &&
                    x.IsGas == y.IsGas &&
                    x.IsHpiAllFluids == y.IsHpiAllFluids && 
                    x.IsHpi == y.IsHpi &&
                    x.IsNaturalGas == y.IsNaturalGas;
            }

            public int GetHashCode(ILibraryFluid obj)
            {
                return MediumComparerImp.Default.GetHashCode(obj);
            }
        }


        /// <summary>
        /// Follows the fluid comparer's pattern: medium equality plus material checks, with the
        /// medium hash code.
        /// </summary>
        private class LibraryMaterialComparerImp : IEqualityComparer<ILibraryMaterial>
        {
            internal static readonly IEqualityComparer<ILibraryMaterial> Default = new LibraryMaterialComparerImp();

            /// <summary>
            /// TypicalRoughness passes only when the two values differ by less than double.Epsilon,
            /// the smallest positive double, so in practice only identical values match.
            /// </summary>
            public bool Equals(ILibraryMaterial x, ILibraryMaterial y)
            {
                return MediumComparerImp.Default.Equals(x, y) &&
                       x.IsPlastic == y.IsPlastic &&
                       x.IsSoundSpeedLongitudinal == y.IsSoundSpeedLongitudinal &&
                       Math.Abs(x.TypicalRoughness - y.TypicalRoughness) < double.Epsilon;
            }

            public int GetHashCode(ILibraryMaterial obj)
            {
                return MediumComparerImp.Default.GetHashCode(obj);
            }
        }
    }

}
