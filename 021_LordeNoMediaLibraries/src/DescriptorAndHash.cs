/*
 * Holds a medium's 16-bit descriptor and hash. Constants.Descriptor widens the descriptor to uint
 * and classifies it into a medium type and category.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    internal class DescriptorAndHash : IDescriptorAndHash
    {
        public DescriptorAndHash()
        { }

        public DescriptorAndHash(ushort descriptor, ushort hash)
        {
            Descriptor = descriptor;
            Hash = hash;
        }
        
        public ushort Descriptor { get; set; }
        public ushort Hash { get; set; }
    }
}
