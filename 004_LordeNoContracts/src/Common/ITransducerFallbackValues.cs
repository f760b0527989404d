/*
 * Settable transducer fallbacks: descriptor, piezo angle in degrees, sound speed range, sound path
 * length, edge offset and a tolerance in nanoseconds.
 */
namespace LordeNo.Contracts.Common
{
    public interface ITransducerFallbackValues
    {
        uint TransDesc { get; set; }
        double PiezoAngle_deg { get; set; }
        double SoundSpeedMin { get; set; }
        double SoundSpeedMax { get; set; }
        double SoundPathLength { get; set; }
        double EdgeOffset { get; set; }
        uint Tolerance_ns { get; set; }

    }
}
