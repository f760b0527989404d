/*
 * Library material with plastic flag, longitudinal sound speed flag and typical roughness.
 */
namespace LordeNo.Contracts.Common
{
    public interface ILibraryMaterial : IMedium
    {
        bool IsPlastic { get; }

        bool IsSoundSpeedLongitudinal { get; }

        double TypicalRoughness { get; }
    }
}
