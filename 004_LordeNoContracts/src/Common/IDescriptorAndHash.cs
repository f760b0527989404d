/*
 * Pairs a settable 16-bit descriptor with a 16-bit hash.
 */
namespace LordeNo.Contracts.Common
{
    public interface IDescriptorAndHash
    {
        ushort Descriptor { get; set; }

        ushort Hash { get; set; }
    }
}
