/*
 * One-byte wave-injector type codes numbered 0 to 5, with WaveInjector_Count (6) one past the last
 * valid code.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum WaveInjectorType_t: byte
    {
        WaveInjector_None = 0x0,
        WaveInjector_User = 0x1,
        WaveInjector_Special = 0x2,
        WaveInjector_WI200 = 0x3,
        WaveInjector_WI400 = 0x4,
        WaveInjector_WI400KG = 0x5,
        WaveInjector_Count = 0x6,
    }
}
