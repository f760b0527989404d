/*
 * Holds one fluid's coefficient containers and steam coefficients, and exposes its traits as
 * read-only flags decoded from PropertyBits through Constants.Fluid. Changing PropertyBits is
 * therefore the only way to change those flags. Because the class also implements ILibraryFluid,
 * Constants.Fluid.CreatePropertyBits can rebuild a mask from the flags. That rebuild keeps every
 * bit except bit 32 when bit 16 is also set. Category is worked out again from DescriptorAndHash
 * on every read.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    internal class FluidProperties : IFluidProperties, ILibraryFluid
    {
        public IDescriptorAndHash DescriptorAndHash { get; set; }
        public bool IsGas                           { get { return Constants.Fluid.IsGas(PropertyBits); } }
        public bool IsNaturalGas                    { get { return Constants.Fluid.IsNaturalGas(PropertyBits); } }
        public bool IsHpi                           { get { return Constants.Fluid.IsHpi(PropertyBits); } }
        public bool IsHpiAllFluids                  { get { return Constants.Fluid.IsHpiAllFluids(PropertyBits); } }
        public bool HasThermalCoeffs                { get { return Constants.Fluid.HasThermalCoeffs(PropertyBits); } }
        public bool HasSteamCoeffs                  { get { return Constants.Fluid.HasSteamCoeffs(PropertyBits); } }
        public uint InfoBits                        { get; set; }
        public uint PropertyBits                    { get; set; }
        public ICoefficientsContainer SoundSpeed    { get; set; }
        public ICoefficientsContainer Density       { get; set; }
        public ICoefficientsContainer Viscosity     { get; set; }
        public ICoefficientsContainer DampLong      { get; set; }
        public ICoefficientsContainer GasCompFactor { get; set; }
        public ICoefficientsContainer Enthalpy      { get; set; }
        public ISteamCoefficient SteamCoeffs        { get; set; }
        public ICoefficientsContainer EquilibriumPressure { get; set; }
        /// <summary>
        /// Type is always Fluid, whatever the descriptor, even for gases.
        /// </summary>
        public EMediumType Type                     { get { return EMediumType.Fluid; } }
        /// <summary>
        /// Reading Category dereferences DescriptorAndHash, so it throws NullReferenceException
        /// while that property is unset.
        /// </summary>
        public EMediumCategory Category             { get { return Constants.Descriptor.GetMediumCategory(DescriptorAndHash); } }
    }
}
