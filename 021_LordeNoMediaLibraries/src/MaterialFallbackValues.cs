/*
 * Holds a material's fallback sound speed and damping as two settable doubles, with no validation.
 */
namespace LordeNo.MediaLibraries
{
    using LordeNo.Contracts.Common;

    internal class MaterialFallbackValues: IMaterialFallbackValues
    {
        public double SoundSpeed { get; set; }
		public double Damping { get; set; }
    }
}
