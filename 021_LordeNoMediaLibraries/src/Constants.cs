/*
 * Packs boolean medium traits into bit masks and decodes them again, and sorts numeric medium
 * descriptors by range into a medium type and category. The CreatePropertyBits methods build the
 * masks that the Is and Has tests read back, and FluidProperties gets its flags through these same
 * tests. Descriptors fall into a material block 0–9999, a liquid block 10000–19999 and custom
 * material and liquid blocks 20000–39999. Each lower block is split into default, factory, user
 * and hash sub-ranges. None of the classes holds state, only constants.
 */
using System;
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    public static class Constants
    {
        /// <summary>
        /// Material property bits: value 1 marks longitudinal clamp-on sound speed and value 2
        /// marks plastic. Each test returns true when its own bit is set, whatever the other bits
        /// hold.
        /// </summary>
        public static class Material
        {
            private const uint PropBitLongCc  = 1;
            private const uint PropBitPlastic = 2;

            public static bool IsSoundSpeedLongClampon(uint propertyBits)
            {
                return (propertyBits & PropBitLongCc) != 0;
            }

            public static bool IsPlastic(uint propertyBits)
            {
                return (propertyBits & PropBitPlastic) != 0;
            }

            #region Create

            /// <summary>
            /// Each flag adds its bit at most once, so += gives the same result as a bitwise OR.
            /// Example: a plastic material with longitudinal sound speed yields 2 + 1 = 3, and both
            /// IsPlastic(3) and IsSoundSpeedLongClampon(3) return true.
            /// </summary>
            public static uint CreatePropertyBits(ILibraryMaterial material)
            {
                uint result = 0;

                if (material.IsPlastic)
                    result += PropBitPlastic;

                if (material.IsSoundSpeedLongitudinal)
                    result += PropBitLongCc;

                return result;
            }

            #endregion
        }
        
        /// <summary>
        /// Fluid property bits use the distinct powers of two 1 to 32, one per trait, so traits
        /// combine in one mask without colliding.
        /// </summary>
        public static class Fluid
        {
            private const uint PropBitIsGas        = 1;
            private const uint PropBitThermalCoeff = 2;
            private const uint PropBitSteamCoeff   = 4;
            private const uint PropBitNaturalGas   = 8;
            private const uint PropBitHpiAllFluids = 16;
            private const uint PropBitHpi          = 32;

            public static bool IsGas(uint propertyBits)
            {
                return (propertyBits & PropBitIsGas) != 0;
            }

            public static bool HasThermalCoeffs(uint propertyBits)
            {
                return (propertyBits & PropBitThermalCoeff) != 0;
            }

            public static bool HasSteamCoeffs(uint propertyBits)
            {
                return (propertyBits & PropBitSteamCoeff) != 0;
            }

            public static bool IsNaturalGas(uint propertyBits)
            {
                return (propertyBits & PropBitNaturalGas) != 0;
            }

            public static bool IsHpiAllFluids(uint propertyBits)
            {
                return (propertyBits & PropBitHpiAllFluids) != 0;
            }

            /// <summary>
            /// The HPI-all-fluids bit overrides the plain HPI bit. With bits 48 (16 + 32),
            /// IsHpiAllFluids is true and IsHpi is false. IsHpi is true only when bit 32 is set
            /// without bit 16.
            /// </summary>
            public static bool IsHpi(uint propertyBits)
            {
                return !IsHpiAllFluids(propertyBits) && (propertyBits & PropBitHpi) != 0;
            }

            #region Create

            /// <summary>
            /// Each trait adds its own bit once, so the sum equals a bitwise OR. Example: a gas
            /// with thermal coefficients gives 1 + 2 = 3. A fluid that reports both IsHpi and
            /// IsHpiAllFluids gets 48, and IsHpi later reads that value back as false.
            /// </summary>
            public static uint CreatePropertyBits(ILibraryFluid fluid)
            {
                uint result = 0;
                
                if (fluid.IsGas)
                    result += PropBitIsGas;

                if (fluid.HasSteamCoeffs)
                    result += PropBitSteamCoeff;

                if (fluid.HasThermalCoeffs)
                    result += PropBitThermalCoeff;

                if (fluid.IsHpi)
                    result += PropBitHpi;

                if (fluid.IsHpiAllFluids)
                    result += PropBitHpiAllFluids;

                if (fluid.IsNaturalGas)
                    result += PropBitNaturalGas;

                return result;
            }

            #endregion
        }

        /// <summary>
        /// All ranges are inclusive. In each lower block the default value sits at the block start
        /// and factory entries run up to 999 or 10999. User entries span 4000–5999 or 14000–15999,
        /// and hash entries span 9000–9999 or 19000–19999. Values between these sub-ranges belong
        /// to none of them.
        /// </summary>
        public static class Descriptor
        {
            private const uint MaterialDefault     = 0;
            private const uint MaterialFactoryEnd  = 999;
            private const uint MaterialUserStart   = 4000;
            private const uint MaterialUserEnd     = 5999;
            private const uint MaterialHashStart   = 9000;
            private const uint MaterialEnd         = 9999;

            private const uint LiquidDefault       = 10000;
            private const uint LiquidFactoryEnd    = 10999;
            private const uint LiquidUserStart     = 14000;
            private const uint LiquidUserEnd       = 15999;
            private const uint LiquidHashStart     = 19000;
            private const uint LiquidEnd           = 19999;

            private const uint CustomMaterialStart = 20000;
            private const uint CustomMaterialEnd   = 29999;
            private const uint CustomLiquidStart   = 30000;
            private const uint CustomLiquidEnd     = 39999;

            #region Create

            /// <summary>
            /// Only Fluid and Material have a default descriptor; any other medium type throws.
            /// </summary>
            public static uint CreateDefaultOtherDescriptor(EMediumType mediumType)
            {
                // Fluid yields 10000 and Material yields 0, the block starts that
                // GetMediumCategory reports as Other.
                switch (mediumType)
                {
                    case EMediumType.Fluid:           return LiquidDefault;
                    case EMediumType.Material:         return MaterialDefault;

                    default: throw new ArgumentOutOfRangeException("mediumType", mediumType, null);
                }
            }

            #endregion

            /// <summary>
            /// Reads Descriptor from the argument, so a null argument throws NullReferenceException
            /// before any range test runs.
            /// </summary>
            public static EMediumType GetMediumType(IDescriptorAndHash descriptorAndHash)
            {
                return GetMediumType(descriptorAndHash.Descriptor);
            }

            /// <summary>
            /// This only checks the coarse block, so gap values such as 2000 or 12000 still count
            /// as Material or Fluid here, while GetMediumCategory calls them Unknown. Anything
            /// above 39999 is Unknown.
            /// </summary>
            public static EMediumType GetMediumType(uint descriptor)
            {
                // Because descriptor is unsigned, this single upper-bound test covers the whole
                // material block 0–9999.
                if (descriptor <= MaterialEnd)
                {
                    return EMediumType.Material; 
                }

                if (descriptor >= LiquidDefault && 
                    descriptor <= LiquidEnd)
                {
                    return EMediumType.Fluid;
                }

                if (descriptor >= CustomMaterialStart && 
                    descriptor <= CustomMaterialEnd)
                {
                    return EMediumType.Material;
                }

                if (descriptor >= CustomLiquidStart && 
                    descriptor <= CustomLiquidEnd)
                {
                    return EMediumType.Fluid;
                }

                return EMediumType.Unknown;
            }

            #region Is...

            /// <summary>
            /// Returns true only for the two hash sub-ranges, 9000–9999 in the material block and
            /// 19000–19999 in the liquid block. The custom blocks 20000–39999 never count. Example:
            /// 9100 and 19500 give true, while 15000 and 25000 give false.
            /// </summary>
            public static bool IsIdentifiedByHash(uint descriptor)
            {
                var descriptorInConcentrationHashRange = descriptor >= LiquidHashStart &&
                                                         descriptor <= LiquidEnd;

                var descriptorInCustomHashRange = descriptor >= MaterialHashStart &&
                                                  descriptor <= MaterialEnd;

                return descriptorInConcentrationHashRange || descriptorInCustomHashRange;
            }

            #endregion
            #region MediumCategory

            /// <summary>
            /// Passes the ushort Descriptor to the uint overload, where it widens implicitly. Every
            /// ushort value up to 65535 is therefore classified, and those above 39999 become
            /// Unknown.
            /// </summary>
            public static EMediumCategory GetMediumCategory(IDescriptorAndHash descriptorAndHash)
            {
                return GetMediumCategory(descriptorAndHash.Descriptor);
            }

            /// <summary>
            /// Custom blocks are tested first; within the material and liquid blocks, default is
            /// Other, factory is Known, and both user and hash blocks are User.
            /// Example: 10500 is Known, 19500 is User, and 12000 is Unknown.
            /// </summary>
            public static EMediumCategory GetMediumCategory(uint descriptor)
            {
                if (descriptor >= CustomMaterialStart &&
                    descriptor <= CustomMaterialEnd)
                {
                    return EMediumCategory.User;
                }

                if (descriptor >= CustomLiquidStart &&
                    descriptor <= CustomLiquidEnd)
                {
                    return EMediumCategory.User;
                }

                // This branch is reached only for values below 20000 or above 39999, because both
                // custom blocks have already returned.
                if (descriptor <= MaterialEnd)
                {
                    if (descriptor == MaterialDefault)
                        return EMediumCategory.Other;

                    if (descriptor > MaterialDefault && 
                        descriptor <= MaterialFactoryEnd)
                    {
                        return EMediumCategory.Known;
                    }

                    if (descriptor >= MaterialUserStart && 
                        descriptor <= MaterialUserEnd)
                    {
                        return EMediumCategory.User;
                    }

                    if (descriptor >= MaterialHashStart && 
                        descriptor <= MaterialEnd)
                    {
                        return EMediumCategory.User;
                    }

                    // The gap values 1000–3999 and 6000–8999 inside the material block fall
                    // through to Unknown here.
                    return EMediumCategory.Unknown;
                }

                if (descriptor >= LiquidDefault &&
                    descriptor <= LiquidEnd)
                {
                    if (descriptor == LiquidDefault)
                        return EMediumCategory.Other;

                    if (descriptor > LiquidDefault &&
                        descriptor <= LiquidFactoryEnd)
                    {
                        return EMediumCategory.Known;
                    }

                    if (descriptor >= LiquidUserStart && 
                        descriptor <= LiquidUserEnd)
                    {
                        return EMediumCategory.User;
                    }

                    if (descriptor >= LiquidHashStart && 
                        descriptor <= LiquidEnd)
                    {
                        return EMediumCategory.User;
                    }

                    // The liquid gaps 11000–13999 and 16000–18999 end here as Unknown.
                    return EMediumCategory.Unknown;
                }

                // Reached for 40000 and above, the only values outside every block.
                return EMediumCategory.Unknown;
            }

            #endregion
        }
    }
}
