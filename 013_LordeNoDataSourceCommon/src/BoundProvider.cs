/*
 * Supplies the allowed value range for each GPP quantity: GetBounds switches on the GPP value and
 * returns one of the preset ranges from ArmFluxusDefaults.MinMax in its double form. Several
 * quantities share a range, and those without a fitting limit get an unbounded or positive-only
 * unbounded preset. A GPP value with no case here throws ArgumentOutOfRangeException, so each GPP
 * member that callers may pass needs a case.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
namespace LordeNo.DataSource.Common
{
    public class BoundProvider : IBoundProvider
    {
        /// <summary>
        /// The return type is IMinMaxContainer&lt;double&gt;, so each case reads the AsDouble form
        /// of its preset to give the caller a single numeric type.
        /// </summary>
        public IMinMaxContainer<double> GetBounds(GPP gpp)
        {
            switch (gpp)
            {
                // Undef is what the logic asks for difference sources (alarms, outputs).
                case GPP.Undef:
                // These result, adjustment, spectrum and output quantities get no limit at all,
                // the same as Undef.
                case GPP.CalcResult:
                case GPP.MeaResult:
                case GPP.AdjustRefl:
                case GPP.AdjustTrans:
                case GPP.ScreeningClass:
                case GPP.FrictionFactor:
                case GPP.DiffFreqM1:
                case GPP.DiffFreqM2:
                case GPP.IGPP:
                case GPP.HarmonizedOutput1:
                case GPP.uON:
                case GPP.AbrasiveParticleSize:
                case GPP.DynSpectrumComp:
                case GPP.DynSpectrumProfile:
                case GPP.SymmetryQuotient:
                    return ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble;

                // Signal strength, signal quality, user gain and sharpness quantities share the
                // WithoutBoundsPositive preset rather than the fully open one.
                case GPP.SignalStrength:
                case GPP.SignalQualityQ:
                case GPP.SignalQualitySCNR:
                case GPP.SignalQualityInnerThreshold:
                case GPP.UserGain:
                case GPP.Delta0:
                case GPP.SimCha7And8:
                case GPP.SharpnessY:
                case GPP.Sharpness:
                    return ArmFluxusDefaults.MinMax.WithoutBoundsPositive.AsDouble;

                // Bit uses the single-bit range, so only 0 and 1 are expected.
                case GPP.Bit:
                    return ArmFluxusDefaults.MinMax.User.Bit.AsDouble;

                // Gain, Amplitude, Quality and NoiseRate each use a dedicated signal range,
                // separate from the preset given to UserGain and the signal-quality entries above.
                case GPP.Gain:
                    return ArmFluxusDefaults.MinMax.SignalGain.AsDouble;

                case GPP.Amplitude:
                    return ArmFluxusDefaults.MinMax.SignalAmplitude.AsDouble;

                case GPP.Quality:
                    return ArmFluxusDefaults.MinMax.SignalQuality.AsDouble;

                case GPP.NoiseRate:
                    return ArmFluxusDefaults.MinMax.SignalSCNR.AsDouble;

                case GPP.Percent:
                    return ArmFluxusDefaults.MinMax.User.IntPercentage.AsDouble;

                case GPP.Temperature:
                    return ArmFluxusDefaults.MinMax.Temperature.AsDouble;

                case GPP.Pressure:
                    return ArmFluxusDefaults.MinMax.FluidPressure.AsDouble;

                case GPP.Density:
                    return ArmFluxusDefaults.MinMax.FluidDensity.AsDouble;

                case GPP.ViscosityKIN:
                    return ArmFluxusDefaults.MinMax.FluidViscosityKIN.AsDouble;

                case GPP.ViscosityDYN:
                    return ArmFluxusDefaults.MinMax.FluidViscosityDYN.AsDouble;

                case GPP.GasCompFactor:
                    return ArmFluxusDefaults.MinMax.FluidGasCompFactor.AsDouble;

                case GPP.pHValue:
                    return ArmFluxusDefaults.MinMax.FluidPhWert.AsDouble;

                case GPP.SoundSpeed:
                    return ArmFluxusDefaults.MinMax.Soundspeed.AsDouble;

                case GPP.FlowVelocity:
                    return ArmFluxusDefaults.MinMax.FlowVelocity.AsDouble;

                // API, CPL and VCF/VCP draw from the HPI presets, and the three Fraction
                // quantities draw from the Ana presets.
                case GPP.API:
                    return ArmFluxusDefaults.MinMax.HPIApi.AsDouble;

                // VCF and VCP share the HPIVcf range.
                case GPP.VCF:
                case GPP.VCP:
                    return ArmFluxusDefaults.MinMax.HPIVcf.AsDouble;

                case GPP.FractionMol:
                    return ArmFluxusDefaults.MinMax.AnaFractionMol.AsDouble;

                case GPP.FractionMass:
                    return ArmFluxusDefaults.MinMax.AnaFractionMass.AsDouble;

                case GPP.FractionVolume:
                    return ArmFluxusDefaults.MinMax.AnaFractionVolume.AsDouble;

                case GPP.CPL:
                    return ArmFluxusDefaults.MinMax.HPICpl.AsDouble;

                case GPP.ViscGrade:
                    return ArmFluxusDefaults.MinMax.ViscGrade.AsDouble;

                // SymmetryQuotientPercent takes the DryMatter range, while SymmetryQuotient is
                // unbounded and Symmetry has its own range.
                case GPP.SymmetryQuotientPercent:
                    return ArmFluxusDefaults.MinMax.DryMatter.AsDouble;

                // The member GPP.Sanility reads the Salinity range.
                case GPP.Sanility:
                    return ArmFluxusDefaults.MinMax.Salinity.AsDouble;
                // Humidity takes the humidity range rather than the integer-percentage range used
                // for Percent.
                case GPP.Humidity:
                    return ArmFluxusDefaults.MinMax.Humidity.AsDouble;
                // RefractionIndex uses the FluidRefractionIndexDiff preset.
                case GPP.RefractionIndex:
                    return ArmFluxusDefaults.MinMax.FluidRefractionIndexDiff.AsDouble;
                case GPP.Symmetry:
                    return ArmFluxusDefaults.MinMax.Symmetry.AsDouble;
                // Any GPP member not listed above throws ArgumentOutOfRangeException carrying the
                // unmatched value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(gpp), gpp, null);
            }
        }
    }
}
