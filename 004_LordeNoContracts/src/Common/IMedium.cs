/*
 * Common medium contract: type, category and descriptor-with-hash identity.
 */
namespace LordeNo.Contracts.Common
{
    public interface IMedium
    {
        EMediumType Type { get; }

        EMediumCategory Category { get; }

        IDescriptorAndHash DescriptorAndHash { get; }

    }
}
