using System.IO.Ports;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using LordeNo.Contracts.Common;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Definitions
{
    /// <summary>
    /// This class holds the material id ranges. 0 means other, 1 to 30 are predefined, and 9000 to
    /// 9999 are user-defined.
    /// </summary>
    public static class Materials
    {
        /// <summary>
        /// The material id that is defined to be 'other'.
        /// </summary>
        const uint OtherMaterialDescriptor = 0;

        /// <summary>
        /// Gets the smallest material id that is defined to be known and predefined.
        /// </summary>
        const uint KnownMaterialMinDescriptorInclusive = 1;

        /// <summary>
        /// Gets the largest material id that is defined to be known and predefined.
        /// </summary>
        const uint KnownMaterialMaxDescriptorInclusive = 30;

        /// <summary>
        /// The smallest material id that is defined to be user-defined.
        /// </summary>
        const uint FirstUserMaterialDescriptor = 9000;

        /// <summary>
        /// The largest material id that is defined to be user-defined.
        /// </summary>
        const uint LastUserMaterialDescriptor = 9999;

        /// <summary>
        /// Determines whether the given material id is 'other'.
        /// </summary>
        /// <param name="descriptor">The material id to check.</param>
        /// <returns>True if the given id is 'other'.</returns>
        public static bool IsOtherMaterial(uint descriptor)
        {
            return descriptor == OtherMaterialDescriptor;
        }


        /// <summary>
        /// Gets a list of all possible material ids.
        /// </summary>
        public static IList<uint> MaterialList
        {
            get
            {
                return s_MaterialList;
            }
        }

        /// <summary>
        /// Gets the other material id.
        /// </summary>
        public static uint OtherMaterial
        {
            get
            {
                return OtherMaterialDescriptor;
            }
        }

        /// <summary>
        /// Determines whether the given material id is known and predefined.
        /// </summary>
        /// <param name="descriptor">The material id to check.</param>
        /// <returns>True if the given id is known and predefined.</returns>
        public static bool IsKnownMaterial(uint descriptor)
        {
            // 'Other' (0) also counts as known, so an id can satisfy both IsOtherMaterial and
            // IsKnownMaterial.
            if (descriptor == OtherMaterialDescriptor)
            {
                return true;
            }

            // This range check covers the whole span from 1 to 30. Ids inside it but missing from
            // MaterialList, such as 9, still count as known.
            if (descriptor >= KnownMaterialMinDescriptorInclusive
                && descriptor <= KnownMaterialMaxDescriptorInclusive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given material id is defined as user-defined.
        /// </summary>
        /// <param name="descriptor">The material id to check.</param>
        /// <returns>True if the given material is user-defined</returns>
        public static bool IsUserMaterial(uint descriptor)
        {
            // Ids between 31 and 8999 and above 9999 are neither known nor user-defined.
            if (descriptor >= FirstUserMaterialDescriptor
                && descriptor <= LastUserMaterialDescriptor)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Defines a list of all globally defined material ids
        /// </summary>
        private static readonly IList<uint> s_MaterialList = new ReadOnlyCollection<uint>(new uint[]
		{
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            10,
            11,
            12,
            13,
            14,
            15,
            16,
            17,
            18,
            19,
            20,
            21,
            22,
            23,
            24,
            25,
            29,
            30
		});
    }
}
