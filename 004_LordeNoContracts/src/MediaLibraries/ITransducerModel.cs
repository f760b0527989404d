/*
 * Transducer model: descriptor, model code, main frequency and lamb-wave flag.
 */
namespace LordeNo.Contracts.MediaLibraries
{
    public interface ITransducerModel
    {
        uint Descriptor { get; }

        string ModelCode { get; }

        double MainFrequency { get; }

        bool IsLambwave { get; }
    }

}
