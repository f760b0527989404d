/*
 * Byte enum of analog input card types, where 0 is the None member.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    enum AnalogInputsCardType_t : byte
    {
        AnalogInputsCardType_None = 0,
        AnalogInputsCardType_PT3x = 1,
        AnalogInputsCardType_PTEx = 2,
    }
}
