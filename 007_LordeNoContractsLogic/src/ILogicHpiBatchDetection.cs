/*
 * Batch detection settings: which HPI source to watch, plus slope damping, slope threshold, glitch
 * interval and minimum duration values.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicHpiBatchDetection : IEditState
    {
        ITransmitterValue<EHpiSourceType> Watch { get; }

        ITransmitterValue SlopeDamping { get; }
        ITransmitterValue SlopeThreshold { get; }
        ITransmitterValue GlitchInterval { get; }
        ITransmitterValue MinDuration { get; }
    }

}
