/*
 * Byte codes 0 to 5 name Main, Aux and Mixer combinations; tKNZCalc_Count (6) equals how many
 * codes precede it.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal enum tKNZCalcOrder : byte
    {
        tKNZCalc_MainAuxMixer = 0,
        tKNZCalc_AuxMainMixer = 1,
        tKNZCalc_MainMixerAuxMixer = 2,
        tKNZCalc_AuxMixerMainMixer = 3,
        tKNZCalc_MainMixer = 4,
        tKNZCalc_AuxMixer = 5,
        tKNZCalc_Count = 6,
    }
}
