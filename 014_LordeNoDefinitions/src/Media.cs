using System.Collections.Generic;
using System.Collections.ObjectModel;

using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    /// <summary>
    /// This class holds the medium id ranges. 10000 means other, 10001 to 10094 are predefined, and
    /// 19000 to 19999 are user-defined.
    /// </summary>
    public static class Media
    {
        #region PUBLIC

        /// <summary>
        /// Determines whether the given medium is other or unknown.
        /// </summary>
        /// <param name="descriptor">The medium to check.</param>
        /// <returns>True if the given medium is either <see cref="IsOtherMedium(uint)"/> or <see cref="IsUnknownMedium(uint)"/></returns>
        public static bool IsOtherOrUnknownMedium(uint descriptor)
        {
            // An id counts here only if it is 'other' or outside every defined range. Known and
            // user-defined ids return false.
            return IsOtherMedium(descriptor) || IsUnknownMedium(descriptor);
        }

        /// <summary>
        /// Determines whether the given medium is 'other'.
        /// </summary>
        /// <param name="descriptor">The medium to check.</param>
        /// <returns>True if the given medium is 'other'</returns>
        public static bool IsOtherMedium(uint descriptor)
        {
            return descriptor == s_OtherMediumDescriptor;
        }

        /// <summary>
        /// Determines whether the given descriptor is a known medium.
        /// </summary>
        /// <param name="descriptor">The medium to check.</param>
        /// <returns>True if the given medium is known.</returns>
        public static bool IsKnownMedium(uint descriptor)
        {
            // 'Other' (10000) counts as known, so it is never reported as unknown.
            if (descriptor == s_OtherMediumDescriptor)
            {
                return true;
            }

            // The whole range from 10001 to 10094 counts as known. Gaps in MediaList, such as
            // 10006, still pass.
            if (descriptor >= s_KnownMediaMinDescriptorInclusive 
                && descriptor <= s_KnownMediaMaxDescriptorInclusive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given medium is defined as unknown.
        /// </summary>
        /// <param name="descriptor">The medium to check.</param>
        /// <returns>True if the given medium is unknown.</returns>
        public static bool IsUnknownMedium(uint descriptor)
        {
            // An id is unknown only when it is neither known nor user-defined. For example, 0,
            // 10095 and 20000 are unknown, while 19500 is not.
            if (!IsKnownMedium(descriptor))
            {
                if (descriptor < s_FirstUserMediumDescriptor
                    || descriptor > s_LastUserMediumDescriptor)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given medium is defined as user-defined.
        /// </summary>
        /// <param name="descriptor">The medium to check.</param>
        /// <returns>True if the given medium is user-defined</returns>
        public static bool IsUserMedium(uint descriptor)
        {
            if (descriptor >= s_FirstUserMediumDescriptor 
                && descriptor <= s_LastUserMediumDescriptor)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a list of all possible media.
        /// </summary>
        public static IList<uint> MediaList
        {
            get
            {
                return s_MediaList;
            }
        }

        /// <summary>
        /// Gets the 'other' medium.
        /// </summary>
        public static uint OtherMedium
        {
            get
            {
                return s_OtherMediumDescriptor;
            }
        }

        #endregion

        /// <summary>
        /// The descriptor of the system defined id for 'other'.
        /// </summary>
        const uint s_OtherMediumDescriptor = 10000;
      
        /// <summary>
        /// The smallest medium id that is defined to be well known to the system.
        /// </summary>
        const uint s_KnownMediaMinDescriptorInclusive = 10001;

        /// <summary>
        /// The largest medium id that is defined to be well known to the system.
        /// </summary>
        const uint s_KnownMediaMaxDescriptorInclusive = 10094;

        /// <summary>
        /// The smallest medium id that is defined to be user-defined.
        /// </summary>
        const uint s_FirstUserMediumDescriptor = 19000;

        /// <summary>
        /// The largest medium id that is defined to be user-defined.
        /// </summary>
        const uint s_LastUserMediumDescriptor = 19999;

        /// <summary>
        /// The list is deliberately sparse. Only these ids are offered, even though IsKnownMedium
        /// accepts the whole range.
        /// </summary>
        private static readonly IList<uint> s_MediaList = new ReadOnlyCollection<uint>(new uint[]
		{
			10001/*"0.992-0.093Ethanol 35%"*/,
			10002/*"1,2-Dichlorethane"*/,
			10004/*"Acetic Acid"*/,
			10005/*"Acetone"*/,
			// 10006 is unused. See Issue #343.
			10007/*"Ammonia (liquid) min"*/,
			10008/*"Ammonia (liquid) max"*/,
			10012/*"Benzene"*/,
			10013/*"n-Butane"*/,
			10014/*"iso-Butane"*/,
			10017/*"Ethanol A"*/,
			10019/*"Ethylene"*/,
			10023/*"n-Propane"*/,
			10039/*"Alcopol"*/,
			10040/*"Alkazid"*/,
			10041/*"Alkyde"*/,
			10042/*"Ammonia (gas) max"*/,
			10043/*"Ammonia (gas) min"*/,
			10050/*"Hydrazine"*/,
			10051/*"Nitric acid 10%"*/,
			10052/*"Nitric acid 30%"*/,
			10053/*"Nitric acid 96%"*/,
			10054/*"Phosphoric acid 70%"*/,
			10055/*"Propylene"*/,
			10056/*"Sulfuric acid 10%"*/,
			10058/*"Wood-max"*/,
			10059/*"Wood-min"*/,
			10060/*"Xylol"*/,
			10061/*"Gerschren"*/,
			10062/*"Methane"*/,
			10063/*"Natural gas"*/,
			10064/*"VDT off-gas"*/,
			10065/*"Azetylen"*/,
			10066/*"Carbon monoxide"*/,
			10067/*"Ethane"*/,
			10070/*"Hydrogen Chlorid"*/,
			10071/*"Chlorin"*/,
			10072/*"Hydrogen"*/,
			10073/*"Carbon monoxid"*/,
			10074/*"Nitrogen"*/,
			10075/*"Oxygen"*/,
			10076/*"Carbon dioxide"*/,
            10077/*"Methyl Chloride"*/,
			10078/*"Dichlorodifluoromethane"*/,
			10079/*"Air"*/,
			10080/*"Argon"*/,
			10081/*"Butyl Acetate"*/,
			10082/*"DEATHANOLAHINE"*/,
			10083/*"M.E.A."*/,
			10084/*"Ethanol"*/,
			10085/*"Ethyl Acetate"*/,
			10087/*"Methanol"*/,
			10088/*"Methyl Acetate"*/,
			10089/*"Natural gas 1"*/,
			10091/*"D22"*/,
			10092/*"Vinyl acetate"*/,
			10093/*"Water"*/,
			10094/*"Water(DIN7405:010)"*/,
    });
    }
}
