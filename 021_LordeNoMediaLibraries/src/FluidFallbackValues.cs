/*
 * Plain settable container for per-fluid fallback figures: a sound speed range, kinematic
 * viscosity, damping, density and gas compression factor, with no validation.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    public class FluidFallbackValues : IFluidFallbackValues
    {
        public double SoundSpeedMin         { get; set; }
        public double SoundSpeedMax         { get; set; }
        public double KinematicViscosity    { get; set; }
        public double Damping               { get; set; }
        public double Density               { get; set; }
        public double GasCompressionFactor  { get; set; }
    }
}
