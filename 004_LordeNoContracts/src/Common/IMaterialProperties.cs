/*
 * Coefficient sets for a material's longitudinal and transverse sound speed and its longitudinal
 * and transverse damping.
 */
namespace LordeNo.Contracts.Common
{
    public interface IMaterialProperties
    {
        ICoefficientsContainer SoundSpeedLong { get; }

        ICoefficientsContainer SoundSpeedTrans { get; }

        ICoefficientsContainer DampLong { get; }

        ICoefficientsContainer DampTrans { get; }
    }


}
