/*
 * A device fluid identified only by an unsigned 32-bit descriptor.
 */
namespace LordeNo.Contracts.Logic
{
    using System;

    public interface ILogicDeviceFluid
    {
        UInt32 Descriptor { get; }
    }

}
