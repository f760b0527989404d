/*
 * Describes a fluid known only by a raw descriptor, a hash, a properties value and six fixed
 * physical values, and reports it as category Unknown. The physical values are stored at
 * construction and copied into a new fallback object on each CalculateFallbackValues call. Every
 * fluid flag is worked out on each read from the properties value through Constants.Fluid. The
 * object is its own descriptor-and-hash record and never has an other fluid or a gas compression
 * coefficient.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.MediaLibraries;

namespace LordeNo.Logic
{
    internal class UnknownSelectableFluid : ILogicSelectableFluid, IDescriptorAndHash
    {
        /// <summary>
        /// The raw properties value read by the Constants.Fluid helpers; it is not changed after
        /// construction.
        /// </summary>
        private readonly uint m_Properties;

        /// <summary>
        /// The physical values are positional doubles: soundspeedMax comes before soundspeedMin and
        /// viscosity comes last, so callers must keep that order.
        /// </summary>
        public UnknownSelectableFluid(
            ushort descriptor, 
            ushort hash, 
            uint properties,
            double damping, double density, double gasCompFactor, double soundspeedMax, double soundspeedMin, double viscosity)
        {
            Descriptor = descriptor;
            Hash = hash;
            m_Properties = properties;
            
            Damping = damping;
            Density = density;
            GasCompressionFactor = gasCompFactor;
            SoundSpeedMax = soundspeedMax;
            SoundSpeedMin = soundspeedMin;
            KinematicViscosity = viscosity;
            // Fixed to false, with no check of any equation, unlike the library-fluid case.
            HasGasComprCoef = false;
        }

        public double Damping { get; private set; }
        public double Density { get; private set; }
        public double GasCompressionFactor { get; private set; }
        public double KinematicViscosity { get; private set; }
        public double SoundSpeedMax { get; private set; }
        public double SoundSpeedMin { get; private set; }

        public ILogicOtherFluid OtherFluid { get { return null; } }

        public IFluidFallbackValues CalculateFallbackValues()
        {
            // No working point or calculation engine is used; the stored values are returned as
            // given.
            var values = new FluidFallbackValues
                {
                    SoundSpeedMin = SoundSpeedMin,
                    SoundSpeedMax = SoundSpeedMax,
                    KinematicViscosity = KinematicViscosity,
                    Density = Density,
                    GasCompressionFactor = GasCompressionFactor,
                    Damping = Damping
                };
            return values;
        }

        public bool HasGasComprCoef { get; private set; }
        public string UserFluidName { get { return string.Empty; } }

        /// <summary>
        /// Evaluated on every access, so each flag depends only on m_Properties.
        /// </summary>
        public bool IsGas { get { return Constants.Fluid.IsGas(m_Properties); } }
        public bool IsNaturalGas { get { return Constants.Fluid.IsNaturalGas(m_Properties); } }
        public bool IsHpi { get { return Constants.Fluid.IsHpi(m_Properties); } }
        public bool IsHpiAllFluids { get { return Constants.Fluid.IsHpiAllFluids(m_Properties); } }
        public bool HasThermalCoeffs { get { return Constants.Fluid.HasThermalCoeffs(m_Properties); } }
        public bool HasSteamCoeffs { get { return Constants.Fluid.HasSteamCoeffs(m_Properties); } }

        public EMediumType Type { get { return EMediumType.Fluid; } }
        public EMediumCategory Category { get { return EMediumCategory.Unknown; } }
        public IDescriptorAndHash DescriptorAndHash { get { return this; } }
        /// <summary>
        /// Settable after construction, and because DescriptorAndHash returns this object, any
        /// change shows through it.
        /// </summary>
        public ushort Descriptor { get; set; }
        public ushort Hash { get; set; }
    }
}
