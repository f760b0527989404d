/*
 * Adds a plain Hart-module flag and a transmitter-backed output type.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicCurrentOutput : ILogicCurrVoltFreqOutput 
    {
        bool IsHartModuleOutput { get; }
        ITransmitterValue<ECurrentOutputType> OutputType { get; }
    }
}
