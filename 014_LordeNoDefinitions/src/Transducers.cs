/*
 * Marks one descriptor value as the other transducer; IsOtherTransducer tests exact equality with
 * it, and OtherTransducer exposes the same constant.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Definitions
{
    public static class Transducers
    {
        const uint OtherTransducerDescriptor = 0x00004E20;
        public static bool IsOtherTransducer(uint descriptor)
        {
            return descriptor == OtherTransducerDescriptor;
        }
        public static uint OtherTransducer
        {
            get { return OtherTransducerDescriptor;  }
        }
    }
}
