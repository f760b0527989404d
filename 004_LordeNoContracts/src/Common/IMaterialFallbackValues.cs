/*
 * Settable fallback damping and sound speed for a material.
 */
namespace LordeNo.Contracts.Common
{
    public interface IMaterialFallbackValues
    {
        double Damping { get; set; }

        double SoundSpeed { get; set; }
    }
}
