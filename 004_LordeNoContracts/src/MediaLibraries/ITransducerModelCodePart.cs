/*
 * Parts of a transducer model code, each with its code text. The first part adds a lamb-wave flag
 * and the second a main frequency in hertz.
 */
namespace LordeNo.Contracts.MediaLibraries
{
    public interface ITransducerModelCodePart
    {
        string Code { get; }

    }

    public interface ITransducerModelCodePart1 : ITransducerModelCodePart
    {
        bool IsLambWave { get; }
    }

    public interface ITransducerModelCodePart2 : ITransducerModelCodePart
    {
        double MainFrequencyHz { get; }
    }

    public interface ITransducerModelCodePart3 : ITransducerModelCodePart
    {
    }
}
