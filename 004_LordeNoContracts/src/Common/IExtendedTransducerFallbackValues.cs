/*
 * Transducer fallback values plus lamb-wave flag, frequency in hertz and a validity flag.
 */
namespace LordeNo.Contracts.Common
{
    public interface IExtendedTransducerFallbackValues : ITransducerFallbackValues
    {
        bool IsLambwave { get; set; }

        double FrequencyHz { get; set; }

        bool FallbackvaluesValid { get; set; }

    }
}
