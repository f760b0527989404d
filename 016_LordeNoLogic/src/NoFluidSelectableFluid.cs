/*
 * Stands for the absence of a fluid selection with fixed values: category Unknown, every fluid
 * flag false, no other fluid and no gas compression coefficient. Its fallback values are all zero.
 * It serves as its own descriptor-and-hash record, which the constructor sets to descriptor 10000
 * and hash 0.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.MediaLibraries;

namespace LordeNo.Logic
{
    internal class NoFluidSelectableFluid : ILogicSelectableFluid, IDescriptorAndHash
    {
        public NoFluidSelectableFluid()
        {
            Type = EMediumType.Fluid;
            Category = EMediumCategory.Unknown;
            Descriptor = 10000;
            Hash = 0;
            // Because this points at the object itself, later writes to Descriptor or Hash are
            // seen through DescriptorAndHash.
            DescriptorAndHash = this;

            IsGas = false;
            IsNaturalGas = false;
            IsHpi = false;
            HasThermalCoeffs = false;
            HasSteamCoeffs = false;
            IsHpiAllFluids = false;

            OtherFluid = null;
            HasGasComprCoef = false;
        }

        public EMediumType Type { get; private set; }
        public EMediumCategory Category { get; private set; }
        public IDescriptorAndHash DescriptorAndHash { get; private set; }

        public bool IsGas { get; private set; }
        public bool IsNaturalGas { get; private set; }
        public bool IsHpi { get; private set; }
        public bool IsHpiAllFluids { get; private set; }
        public bool HasThermalCoeffs { get; private set; }
        public bool HasSteamCoeffs { get; private set; }
        public ILogicOtherFluid OtherFluid { get; private set; }

        public IFluidFallbackValues CalculateFallbackValues()
        {
            // A new object is built on each call, so a caller may change it without affecting
            // later calls.
            var values = new FluidFallbackValues
            {
                SoundSpeedMin = 0.0,
                SoundSpeedMax = 0.0,
                KinematicViscosity = 0.0,
                Density = 0.0,
                GasCompressionFactor = 0.0,
                Damping = 0.0
            };
            return values;
        }

        public bool HasGasComprCoef { get; private set; }
        /// <summary>
        /// Public setters allow the constructor's values to be replaced after construction.
        /// </summary>
        public ushort Descriptor { get; set; }
        public ushort Hash { get; set; }
    }
}
