/*
 * A device material identified only by an unsigned 32-bit descriptor.
 */
namespace LordeNo.Contracts.Logic
{
    using System;

    public interface ILogicDeviceMaterial
    {
        UInt32 Descriptor { get; }
    }

}
