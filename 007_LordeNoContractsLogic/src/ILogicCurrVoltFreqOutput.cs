/*
 * Common output contract adding an idle-state flag and GetKFactors. GetKFactors returns a bool and
 * passes out the K-factor, its inverse, unit and decimal places.
 */
namespace LordeNo.Contracts.Logic
{
    using Common;

    public interface ILogicCurrVoltFreqOutput : ILogicProcessOutput, IEditState
    {
        ITransmitterValue<bool> IdleStateIsNormallyMin { get; }

        bool GetKFactors(
            out double kFactor,
            out double kFactorInverse,
            out IUnit kFactorUnit,
            out int kFactorInversePlaces,
            out int kFactorPlaces);
    }

}
